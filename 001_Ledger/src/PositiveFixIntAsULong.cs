/*
 * Table value of LookupTables (IHashCalculator); reads a positive fixint (the value is the code itself) as ulong.
 */
namespace Ledger;

internal sealed partial class PositiveFixIntAsULong : IHashCalculator
{
    internal static readonly PositiveFixIntAsULong Value = new();

    public ulong ReadUInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 1;
        return checked((ulong)(buffer[offset]));
    }
}
