/*
 * Table value of LookupTables (IBlockReader); reads an int64 (code and eight big-endian bytes) as long.
 */
namespace Ledger;

internal sealed partial class Int64AsLong : IBlockReader
{
    internal static readonly Int64AsLong Value = new();

    public long ReadInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 9;
        return checked((long)((long)BigEndian.ReadUInt64(buffer, offset + 1)));
    }
}
