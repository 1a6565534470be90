/*
 * Table value of LookupTables (LookupEntry10); reads a uint8 (code and one byte) as short.
 */
namespace Ledger;

internal sealed partial class UInt8AsShort : LookupEntry10
{
    internal static readonly UInt8AsShort Value = new();

    public short ReadInt16(byte[] buffer, int offset, out int readSize)
    {
        readSize = 2;
        return checked((short)(buffer[offset + 1]));
    }
}
