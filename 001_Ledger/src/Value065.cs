/*
 * Table value of LookupTables (IHashCalculator); reads a uint64 (code and eight big-endian bytes) as ulong.
 */
namespace Ledger;

internal sealed partial class Value065 : IHashCalculator
{
    internal static readonly Value065 Value = new();

    public ulong ReadUInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 9;
        return checked((ulong)(BigEndian.ReadUInt64(buffer, offset + 1)));
    }
}
