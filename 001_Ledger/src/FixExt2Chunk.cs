/*
 * Table value of LookupTables (IChunkReader); a fixext2: its header and its data.
 */
namespace Ledger;

internal sealed partial class FixExt2Chunk : IChunkReader
{
    internal static readonly FixExt2Chunk Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 4;
    }
}
