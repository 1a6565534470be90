/*
 * Table value of LookupTables (IHashCalculator); reads a uint8 (code and one byte) as ulong.
 */
namespace Ledger;

internal sealed partial class UInt8AsULong : IHashCalculator
{
    internal static readonly UInt8AsULong Value = new();

    public ulong ReadUInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 2;
        return checked((ulong)(buffer[offset + 1]));
    }
}
