/*
 * Table value of LookupTables (IHashCalculator); reads a uint16 (code and two big-endian bytes) as ulong.
 */
namespace Ledger;

internal sealed partial class UInt16AsULong : IHashCalculator
{
    internal static readonly UInt16AsULong Value = new();

    public ulong ReadUInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 3;
        return checked((ulong)(BigEndian.ReadUInt16(buffer, offset + 1)));
    }
}
