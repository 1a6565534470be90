/*
 * Table value of LookupTables (IChunkReaderEx); reads the count of a map32 (code and four big-endian bytes).
 */
namespace Ledger;

internal sealed partial class Map32Count : IChunkReaderEx
{
    internal static readonly Map32Count Value = new();

    public int ReadMapHeader(byte[] buffer, int offset, out int readSize)
    {
        readSize = 5;
        return checked((int)BigEndian.ReadUInt32(buffer, offset + 1));
    }
}
