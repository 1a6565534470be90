/*
 * Table value of LookupTables (IChunkReader); a token of one byte (the code alone).
 */
namespace Ledger;

internal sealed partial class Token1Byte : IChunkReader
{
    internal static readonly Token1Byte Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 1;
    }
}
