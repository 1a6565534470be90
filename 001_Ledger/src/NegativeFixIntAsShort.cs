/*
 * Table value of LookupTables (LookupEntry10); reads a negative fixint (the code read as a signed byte) as short.
 */
namespace Ledger;

internal sealed partial class NegativeFixIntAsShort : LookupEntry10
{
    internal static readonly NegativeFixIntAsShort Value = new();

    public short ReadInt16(byte[] buffer, int offset, out int readSize)
    {
        readSize = 1;
        return checked((short)((sbyte)buffer[offset]));
    }
}
