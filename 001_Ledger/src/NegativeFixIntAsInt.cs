/*
 * Table value of LookupTables (IIntReader); reads a negative fixint (the code read as a signed byte) as int.
 */
namespace Ledger;

internal sealed partial class NegativeFixIntAsInt : IIntReader
{
    internal static readonly NegativeFixIntAsInt Value = new();

    public int ReadInt(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 1;
        return checked((int)((sbyte)buffer[offset]));
    }
}
