/*
 * Table value of LookupTables (IHashCalculator); reads a uint64 (code and eight big-endian bytes) as ulong.
 */
namespace Ledger;

internal sealed partial class UInt64AsULong : IHashCalculator
{
    internal static readonly UInt64AsULong Value = new();

    public ulong ReadUInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 9;
        return checked((ulong)(BigEndian.ReadUInt64(buffer, offset + 1)));
    }
}
