/*
 * Table value of LookupTables (IBlockReader); reads a uint32 (code and four big-endian bytes) as long.
 */
namespace Ledger;

internal sealed partial class Value051 : IBlockReader
{
    internal static readonly Value051 Value = new();

    public long ReadInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 5;
        return checked((long)(BigEndian.ReadUInt32(buffer, offset + 1)));
    }
}
