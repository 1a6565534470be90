/*
 * Table value of LookupTables (IChunkReader); a bin32 (length in four big-endian bytes): its header and its bytes.
 */
namespace Ledger;

internal sealed partial class Bin32Chunk : IChunkReader
{
    internal static readonly Bin32Chunk Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 5 + checked((int)BigEndian.ReadUInt32(buffer, offset + 1));
    }
}
