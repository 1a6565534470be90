/*
 * Table value of LookupTables (IDecoder); reads the header of a fixext16: type code and data length.
 */
namespace Ledger;

internal sealed partial class FixExt16Header : IDecoder
{
    internal static readonly FixExt16Header Value = new();

    public PayloadHeader ReadHeader(byte[] buffer, int offset, out int readSize)
    {
        readSize = 2;
        return new PayloadHeader((sbyte)buffer[offset + 1], (uint)(16));
    }
}
