/*
 * Table value of LookupTables (LookupEntry14); reads a uint8 (code and one byte) as uint.
 */
namespace Ledger;

internal sealed partial class UInt8AsUInt : LookupEntry14
{
    internal static readonly UInt8AsUInt Value = new();

    public uint ReadUInt32(byte[] buffer, int offset, out int readSize)
    {
        readSize = 2;
        return checked((uint)(buffer[offset + 1]));
    }
}
