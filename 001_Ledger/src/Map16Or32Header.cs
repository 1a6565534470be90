/*
 * Table value of LookupTables (IChunkReader); the header of a map16 or map32 (code 0xde has two count bytes, 0xdf four).
 */
namespace Ledger;

internal sealed partial class Map16Or32Header : IChunkReader
{
    internal static readonly Map16Or32Header Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return buffer[offset] == 0xde ? 3 : 5;
    }
}
