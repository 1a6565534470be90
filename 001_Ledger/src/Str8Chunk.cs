/*
 * Table value of LookupTables (IChunkReader); a str8 (length in one byte): its header and its bytes.
 */
namespace Ledger;

internal sealed partial class Str8Chunk : IChunkReader
{
    internal static readonly Str8Chunk Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 2 + buffer[offset + 1];
    }
}
