/*
 * Table value of LookupTables (IChunkReader); a str16 (length in two big-endian bytes): its header and its bytes.
 */
namespace Ledger;

internal sealed partial class Str16Chunk : IChunkReader
{
    internal static readonly Str16Chunk Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 3 + BigEndian.ReadUInt16(buffer, offset + 1);
    }
}
