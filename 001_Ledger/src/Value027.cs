/*
 * Table value of LookupTables (IChunkReader); a token of one byte (the code alone).
 */
namespace Ledger;

internal sealed partial class Value027 : IChunkReader
{
    internal static readonly Value027 Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 1;
    }
}
