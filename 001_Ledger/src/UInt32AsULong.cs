/*
 * Table value of LookupTables (IHashCalculator); reads a uint32 (code and four big-endian bytes) as ulong.
 */
namespace Ledger;

internal sealed partial class UInt32AsULong : IHashCalculator
{
    internal static readonly UInt32AsULong Value = new();

    public ulong ReadUInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 5;
        return checked((ulong)(BigEndian.ReadUInt32(buffer, offset + 1)));
    }
}
