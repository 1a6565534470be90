/*
 * Table value of LookupTables (IBlockReader); reads a uint16 (code and two big-endian bytes) as long.
 */
namespace Ledger;

internal sealed partial class UInt16AsLong : IBlockReader
{
    internal static readonly UInt16AsLong Value = new();

    public long ReadInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 3;
        return checked((long)(BigEndian.ReadUInt16(buffer, offset + 1)));
    }
}
