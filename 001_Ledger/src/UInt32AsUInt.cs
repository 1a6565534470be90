/*
 * Table value of LookupTables (LookupEntry14); reads a uint32 (code and four big-endian bytes) as uint.
 */
namespace Ledger;

internal sealed partial class UInt32AsUInt : LookupEntry14
{
    internal static readonly UInt32AsUInt Value = new();

    public uint ReadUInt32(byte[] buffer, int offset, out int readSize)
    {
        readSize = 5;
        return checked((uint)(BigEndian.ReadUInt32(buffer, offset + 1)));
    }
}
