/*
 * Table value of LookupTables (IChunkReader); the header of an array16 or array32 (code 0xdc has two count bytes, 0xdd four).
 */
namespace Ledger;

internal sealed partial class Array16Or32Header : IChunkReader
{
    internal static readonly Array16Or32Header Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return buffer[offset] == 0xdc ? 3 : 5;
    }
}
