/*
 * Table value of LookupTables (LookupEntry10); reads an int8 (code and one signed byte) as short.
 */
namespace Ledger;

internal sealed partial class Int8AsShort : LookupEntry10
{
    internal static readonly Int8AsShort Value = new();

    public short ReadInt16(byte[] buffer, int offset, out int readSize)
    {
        readSize = 2;
        return checked((short)((sbyte)buffer[offset + 1]));
    }
}
