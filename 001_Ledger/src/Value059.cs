/*
 * Table value of LookupTables (LookupEntry14); reads a uint8 (code and one byte) as uint.
 */
namespace Ledger;

internal sealed partial class Value059 : LookupEntry14
{
    internal static readonly Value059 Value = new();

    public uint ReadUInt32(byte[] buffer, int offset, out int readSize)
    {
        readSize = 2;
        return checked((uint)(buffer[offset + 1]));
    }
}
