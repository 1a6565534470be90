/*
 * Table value of LookupTables (IBlockReader); reads a uint32 (code and four big-endian bytes) as long.
 */
namespace Ledger;

internal sealed partial class UInt32AsLong : IBlockReader
{
    internal static readonly UInt32AsLong Value = new();

    public long ReadInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 5;
        return checked((long)(BigEndian.ReadUInt32(buffer, offset + 1)));
    }
}
