/*
 * Table value of LookupTables (IDecoder); reads the header of a fixext4: type code and data length.
 */
namespace Ledger;

internal sealed partial class Value134 : IDecoder
{
    internal static readonly Value134 Value = new();

    public PayloadHeader ReadHeader(byte[] buffer, int offset, out int readSize)
    {
        readSize = 2;
        return new PayloadHeader((sbyte)buffer[offset + 1], (uint)(4));
    }
}
