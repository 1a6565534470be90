/*
 * Table value of LookupTables (IChunkReader); a fixext8: its header and its data.
 */
namespace Ledger;

internal sealed partial class FixExt8Chunk : IChunkReader
{
    internal static readonly FixExt8Chunk Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 10;
    }
}
