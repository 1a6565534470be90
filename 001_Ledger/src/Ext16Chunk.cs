/*
 * Table value of LookupTables (IChunkReader); an ext16 (length in two big-endian bytes): its header and its data.
 */
namespace Ledger;

internal sealed partial class Ext16Chunk : IChunkReader
{
    internal static readonly Ext16Chunk Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 4 + BigEndian.ReadUInt16(buffer, offset + 1);
    }
}
