/*
 * Table value of LookupTables (IChunkReader); a fixstr (length in the low five bits of the code): its header and its bytes.
 */
namespace Ledger;

internal sealed partial class FixStrChunk : IChunkReader
{
    internal static readonly FixStrChunk Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 1 + buffer[offset] & 0x1f;
    }
}
