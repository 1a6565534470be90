/*
 * Table value of LookupTables (LookupEntry14); reads a uint16 (code and two big-endian bytes) as uint.
 */
namespace Ledger;

internal sealed partial class UInt16AsUInt : LookupEntry14
{
    internal static readonly UInt16AsUInt Value = new();

    public uint ReadUInt32(byte[] buffer, int offset, out int readSize)
    {
        readSize = 3;
        return checked((uint)(BigEndian.ReadUInt16(buffer, offset + 1)));
    }
}
