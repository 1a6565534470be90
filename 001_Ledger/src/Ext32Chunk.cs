/*
 * Table value of LookupTables (IChunkReader); an ext32 (length in four big-endian bytes): its header and its data.
 */
namespace Ledger;

internal sealed partial class Ext32Chunk : IChunkReader
{
    internal static readonly Ext32Chunk Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 6 + checked((int)BigEndian.ReadUInt32(buffer, offset + 1));
    }
}
