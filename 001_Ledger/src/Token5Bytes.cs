/*
 * Table value of LookupTables (IChunkReader); a token of 5 bytes (code and 4 bytes).
 */
namespace Ledger;

internal sealed partial class Token5Bytes : IChunkReader
{
    internal static readonly Token5Bytes Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 5;
    }
}
