/*
 * Table value of LookupTables (IChunkReader); a bin8 (length in one byte): its header and its bytes.
 */
namespace Ledger;

internal sealed partial class Bin8Chunk : IChunkReader
{
    internal static readonly Bin8Chunk Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 2 + buffer[offset + 1];
    }
}
