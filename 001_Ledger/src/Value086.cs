/*
 * Table value of LookupTables (IChunkReader); a token of 3 bytes (code and 2 bytes).
 */
namespace Ledger;

internal sealed partial class Value086 : IChunkReader
{
    internal static readonly Value086 Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 3;
    }
}
