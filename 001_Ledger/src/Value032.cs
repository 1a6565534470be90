/*
 * Table value of LookupTables (IUShortReader); reads a positive fixint (the value is the code itself) as ushort.
 */
namespace Ledger;

internal sealed partial class Value032 : IUShortReader
{
    internal static readonly Value032 Value = new();

    public ushort ReadUShort(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 1;
        return checked((ushort)(buffer[offset]));
    }
}
