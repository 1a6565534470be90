/*
 * Table value of LookupTables (IChunkReader); a fixext16: its header and its data.
 */
namespace Ledger;

internal sealed partial class FixExt16Chunk : IChunkReader
{
    internal static readonly FixExt16Chunk Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 18;
    }
}
