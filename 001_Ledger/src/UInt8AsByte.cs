/*
 * Table value of LookupTables (LookupEntry04); reads a uint8 (code and one byte) as byte.
 */
namespace Ledger;

internal sealed partial class UInt8AsByte : LookupEntry04
{
    internal static readonly UInt8AsByte Value = new();

    public byte ReadByte(byte[] buffer, int offset, out int readSize)
    {
        readSize = 2;
        return checked((byte)(buffer[offset + 1]));
    }
}
