/*
 * Table value of LookupTables (IChunkReader); a token of 3 bytes (code and 2 bytes).
 */
namespace Ledger;

internal sealed partial class Token3Bytes : IChunkReader
{
    internal static readonly Token3Bytes Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 3;
    }
}
