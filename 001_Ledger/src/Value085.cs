/*
 * Table value of LookupTables (IChunkReader); a token of 2 bytes (code and 1 bytes).
 */
namespace Ledger;

internal sealed partial class Value085 : IChunkReader
{
    internal static readonly Value085 Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 2;
    }
}
