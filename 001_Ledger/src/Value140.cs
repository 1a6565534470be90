/*
 * Table value of LookupTables (IChunkReader); a fixext2: its header and its data.
 */
namespace Ledger;

internal sealed partial class Value140 : IChunkReader
{
    internal static readonly Value140 Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 4;
    }
}
