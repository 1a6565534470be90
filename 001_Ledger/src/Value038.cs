/*
 * Table value of LookupTables (IByteDecoder); reads an int8 (code and one signed byte) as sbyte.
 */
namespace Ledger;

internal sealed partial class Value038 : IByteDecoder
{
    internal static readonly Value038 Value = new();

    public sbyte ReadSignedByte(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 2;
        return checked((sbyte)((sbyte)buffer[offset + 1]));
    }
}
