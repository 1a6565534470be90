/*
 * Table value of LookupTables (IChunkReader); a fixext4: its header and its data.
 */
namespace Ledger;

internal sealed partial class FixExt4Chunk : IChunkReader
{
    internal static readonly FixExt4Chunk Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 6;
    }
}
