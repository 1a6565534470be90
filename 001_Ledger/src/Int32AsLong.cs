/*
 * Table value of LookupTables (IBlockReader); reads an int32 (code and four big-endian bytes) as long.
 */
namespace Ledger;

internal sealed partial class Int32AsLong : IBlockReader
{
    internal static readonly Int32AsLong Value = new();

    public long ReadInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 5;
        return checked((long)((int)BigEndian.ReadUInt32(buffer, offset + 1)));
    }
}
