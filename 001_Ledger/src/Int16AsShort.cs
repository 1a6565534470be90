/*
 * Table value of LookupTables (LookupEntry10); reads an int16 (code and two big-endian bytes) as short.
 */
namespace Ledger;

internal sealed partial class Int16AsShort : LookupEntry10
{
    internal static readonly Int16AsShort Value = new();

    public short ReadInt16(byte[] buffer, int offset, out int readSize)
    {
        readSize = 3;
        return checked((short)((short)BigEndian.ReadUInt16(buffer, offset + 1)));
    }
}
