/*
 * Table value of LookupTables (IChunkReader); a token of 9 bytes (code and 8 bytes).
 */
namespace Ledger;

internal sealed partial class Value088 : IChunkReader
{
    internal static readonly Value088 Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 9;
    }
}
