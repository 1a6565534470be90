/*
 * Table value of LookupTables (IChunkReaderEx); reads the count of a map16 (code and two big-endian bytes).
 */
namespace Ledger;

internal sealed partial class Map16Count : IChunkReaderEx
{
    internal static readonly Map16Count Value = new();

    public int ReadMapHeader(byte[] buffer, int offset, out int readSize)
    {
        readSize = 3;
        return BigEndian.ReadUInt16(buffer, offset + 1);
    }
}
