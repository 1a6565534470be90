/*
 * Table value of LookupTables (IChunkReader); an ext32 (length in four big-endian bytes): its header and its data.
 */
namespace Ledger;

internal sealed partial class Value146 : IChunkReader
{
    internal static readonly Value146 Value = new();

    public int ReadNext(byte[] buffer, int offset)
    {
        return 6 + checked((int)BigEndian.ReadUInt32(buffer, offset + 1));
    }
}
