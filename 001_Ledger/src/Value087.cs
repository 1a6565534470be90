/*
 * Table value of LookupTables (IChunkReader); a token of 5 bytes (code and 4 bytes).
 */
namespace Ledger;

internal sealed partial class Value087 : IChunkReader
{
    internal static readonly Value087 Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 5;
    }
}
