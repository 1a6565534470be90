/*
 * Table value of LookupTables (IDecoder); reads the header of an ext8 (length in one byte): type code and data length.
 */
namespace Ledger;

internal sealed partial class Ext8Header : IDecoder
{
    internal static readonly Ext8Header Value = new();

    public PayloadHeader ReadHeader(byte[] buffer, int offset, out int readSize)
    {
        readSize = 3;
        return new PayloadHeader((sbyte)buffer[offset + 2], (uint)(buffer[offset + 1]));
    }
}
