/*
 * Table value of LookupTables (LookupEntry14); reads a positive fixint (the value is the code itself) as uint.
 */
namespace Ledger;

internal sealed partial class PositiveFixIntAsUInt : LookupEntry14
{
    internal static readonly PositiveFixIntAsUInt Value = new();

    public uint ReadUInt32(byte[] buffer, int offset, out int readSize)
    {
        readSize = 1;
        return checked((uint)(buffer[offset]));
    }
}
