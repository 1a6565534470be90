/*
 * Table value of LookupTables (IUShortReader); reads a positive fixint (the value is the code itself) as ushort.
 */
namespace Ledger;

internal sealed partial class PositiveFixIntAsUShort : IUShortReader
{
    internal static readonly PositiveFixIntAsUShort Value = new();

    public ushort ReadUShort(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 1;
        return checked((ushort)(buffer[offset]));
    }
}
