/*
 * Table value of LookupTables (IIntReader); reads a positive fixint (the value is the code itself) as int.
 */
namespace Ledger;

internal sealed partial class PositiveFixIntAsInt : IIntReader
{
    internal static readonly PositiveFixIntAsInt Value = new();

    public int ReadInt(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 1;
        return checked((int)(buffer[offset]));
    }
}
