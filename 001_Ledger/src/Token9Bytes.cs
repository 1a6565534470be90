/*
 * Table value of LookupTables (IChunkReader); a token of 9 bytes (code and 8 bytes).
 */
namespace Ledger;

internal sealed partial class Token9Bytes : IChunkReader
{
    internal static readonly Token9Bytes Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 9;
    }
}
