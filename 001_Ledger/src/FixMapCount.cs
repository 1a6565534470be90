/*
 * Table value of LookupTables (IChunkReaderEx); reads the count of a fixmap (low four bits of the code).
 */
namespace Ledger;

internal sealed partial class FixMapCount : IChunkReaderEx
{
    internal static readonly FixMapCount Value = new();

    public int ReadMapHeader(byte[] buffer, int offset, out int readSize)
    {
        readSize = 1;
        return buffer[offset] & 0x0f;
    }
}
