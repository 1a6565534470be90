/*
 * Table value of LookupTables (LookupEntry10); reads a positive fixint (the value is the code itself) as short.
 */
namespace Ledger;

internal sealed partial class PositiveFixIntAsShort : LookupEntry10
{
    internal static readonly PositiveFixIntAsShort Value = new();

    public short ReadInt16(byte[] buffer, int offset, out int readSize)
    {
        readSize = 1;
        return checked((short)(buffer[offset]));
    }
}
