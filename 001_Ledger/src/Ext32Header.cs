/*
 * Table value of LookupTables (IDecoder); reads the header of an ext32 (length in four big-endian bytes): type code and data length.
 */
namespace Ledger;

internal sealed partial class Ext32Header : IDecoder
{
    internal static readonly Ext32Header Value = new();

    public PayloadHeader ReadHeader(byte[] buffer, int offset, out int readSize)
    {
        readSize = 6;
        return new PayloadHeader((sbyte)buffer[offset + 5], (uint)(checked((int)BigEndian.ReadUInt32(buffer, offset + 1))));
    }
}
