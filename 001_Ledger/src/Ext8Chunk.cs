/*
 * Table value of LookupTables (IChunkReader); an ext8 (length in one byte): its header and its data.
 */
namespace Ledger;

internal sealed partial class Ext8Chunk : IChunkReader
{
    internal static readonly Ext8Chunk Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 3 + buffer[offset + 1];
    }
}
