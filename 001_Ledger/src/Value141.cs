/*
 * Table value of LookupTables (IChunkReader); a fixext4: its header and its data.
 */
namespace Ledger;

internal sealed partial class Value141 : IChunkReader
{
    internal static readonly Value141 Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 6;
    }
}
