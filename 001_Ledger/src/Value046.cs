/*
 * Table value of LookupTables (IIntReader); reads an int8 (code and one signed byte) as int.
 */
namespace Ledger;

internal sealed partial class Value046 : IIntReader
{
    internal static readonly Value046 Value = new();

    public int ReadInt(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 2;
        return checked((int)((sbyte)buffer[offset + 1]));
    }
}
