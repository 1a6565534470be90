/*
 * Table value of LookupTables (LookupEntry04); reads a positive fixint (the value is the code itself) as byte.
 */
namespace Ledger;

internal sealed partial class PositiveFixIntAsByte : LookupEntry04
{
    internal static readonly PositiveFixIntAsByte Value = new();

    public byte ReadByte(byte[] buffer, int offset, out int readSize)
    {
        readSize = 1;
        return buffer[offset];
    }
}
