/*
 * Table value of LookupTables (IDecoder); reads the header of an ext16 (length in two big-endian bytes): type code and data length.
 */
namespace Ledger;

internal sealed partial class Ext16Header : IDecoder
{
    internal static readonly Ext16Header Value = new();

    public PayloadHeader ReadHeader(byte[] buffer, int offset, out int readSize)
    {
        readSize = 4;
        return new PayloadHeader((sbyte)buffer[offset + 3], (uint)(BigEndian.ReadUInt16(buffer, offset + 1)));
    }
}
