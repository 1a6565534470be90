/*
 * Table value of LookupTables (IBlockReader); reads a uint64 (code and eight big-endian bytes) as long.
 */
namespace Ledger;

internal sealed partial class UInt64AsLong : IBlockReader
{
    internal static readonly UInt64AsLong Value = new();

    public long ReadInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 9;
        return checked((long)(BigEndian.ReadUInt64(buffer, offset + 1)));
    }
}
