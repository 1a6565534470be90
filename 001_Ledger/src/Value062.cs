/*
 * Table value of LookupTables (IHashCalculator); reads a uint8 (code and one byte) as ulong.
 */
namespace Ledger;

internal sealed partial class Value062 : IHashCalculator
{
    internal static readonly Value062 Value = new();

    public ulong ReadUInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 2;
        return checked((ulong)(buffer[offset + 1]));
    }
}
