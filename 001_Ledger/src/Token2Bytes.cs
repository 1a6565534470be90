/*
 * Table value of LookupTables (IChunkReader); a token of 2 bytes (code and 1 bytes).
 */
namespace Ledger;

internal sealed partial class Token2Bytes : IChunkReader
{
    internal static readonly Token2Bytes Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 2;
    }
}
