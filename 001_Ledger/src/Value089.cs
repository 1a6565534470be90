/*
 * Table value of LookupTables (IChunkReaderEx); reads the count of a fixmap (low four bits of the code).
 */
namespace Ledger;

internal sealed partial class Value089 : IChunkReaderEx
{
    internal static readonly Value089 Value = new();

    public int ReadMapHeader(byte[] buffer, int offset, out int readSize)
    {
        readSize = 1;
        return buffer[offset] & 0x0f;
    }
}
