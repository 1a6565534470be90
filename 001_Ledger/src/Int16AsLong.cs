/*
 * Table value of LookupTables (IBlockReader); reads an int16 (code and two big-endian bytes) as long.
 */
namespace Ledger;

internal sealed partial class Int16AsLong : IBlockReader
{
    internal static readonly Int16AsLong Value = new();

    public long ReadInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 3;
        return checked((long)((short)BigEndian.ReadUInt16(buffer, offset + 1)));
    }
}
