/*
 * Table value of LookupTables (IChunkReader); a fixext16: its header and its data.
 */
namespace Ledger;

internal sealed partial class Value143 : IChunkReader
{
    internal static readonly Value143 Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 18;
    }
}
