/*
 * Table value of LookupTables (IChunkReader); a bin32 (length in four big-endian bytes): its header and its bytes.
 */
namespace Ledger;

internal sealed partial class Value123 : IChunkReader
{
    internal static readonly Value123 Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 5 + checked((int)BigEndian.ReadUInt32(buffer, offset + 1));
    }
}
