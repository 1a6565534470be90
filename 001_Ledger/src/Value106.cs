/*
 * Table value of LookupTables (IChunkReader); a str8 (length in one byte): its header and its bytes.
 */
namespace Ledger;

internal sealed partial class Value106 : IChunkReader
{
    internal static readonly Value106 Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 2 + buffer[offset + 1];
    }
}
