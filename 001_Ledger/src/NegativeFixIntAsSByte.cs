/*
 * Table value of LookupTables (IByteDecoder); reads a negative fixint (the code read as a signed byte) as sbyte.
 */
namespace Ledger;

internal sealed partial class NegativeFixIntAsSByte : IByteDecoder
{
    internal static readonly NegativeFixIntAsSByte Value = new();

    public sbyte ReadSignedByte(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 1;
        return (sbyte)buffer[offset];
    }
}
