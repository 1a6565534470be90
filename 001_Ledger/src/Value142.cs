/*
 * Table value of LookupTables (IChunkReader); a fixext8: its header and its data.
 */
namespace Ledger;

internal sealed partial class Value142 : IChunkReader
{
    internal static readonly Value142 Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 10;
    }
}
