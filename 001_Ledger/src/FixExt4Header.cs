/*
 * Table value of LookupTables (IDecoder); reads the header of a fixext4: type code and data length.
 */
namespace Ledger;

internal sealed partial class FixExt4Header : IDecoder
{
    internal static readonly FixExt4Header Value = new();

    public PayloadHeader ReadHeader(byte[] buffer, int offset, out int readSize)
    {
        readSize = 2;
        return new PayloadHeader((sbyte)buffer[offset + 1], (uint)(4));
    }
}
