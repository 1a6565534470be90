/*
 * Table value of LookupTables (IByteDecoder); reads an int8 (code and one signed byte) as sbyte.
 */
namespace Ledger;

internal sealed partial class Int8AsSByte : IByteDecoder
{
    internal static readonly Int8AsSByte Value = new();

    public sbyte ReadSignedByte(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 2;
        return checked((sbyte)((sbyte)buffer[offset + 1]));
    }
}
