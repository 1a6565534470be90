/*
 * Table value of LookupTables (IIntReader); reads an int8 (code and one signed byte) as int.
 */
namespace Ledger;

internal sealed partial class Int8AsInt : IIntReader
{
    internal static readonly Int8AsInt Value = new();

    public int ReadInt(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 2;
        return checked((int)((sbyte)buffer[offset + 1]));
    }
}
