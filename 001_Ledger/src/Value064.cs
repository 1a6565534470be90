/*
 * Table value of LookupTables (IHashCalculator); reads a uint32 (code and four big-endian bytes) as ulong.
 */
namespace Ledger;

internal sealed partial class Value064 : IHashCalculator
{
    internal static readonly Value064 Value = new();

    public ulong ReadUInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 5;
        return checked((ulong)(BigEndian.ReadUInt32(buffer, offset + 1)));
    }
}
