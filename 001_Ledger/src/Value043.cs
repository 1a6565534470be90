/*
 * Table value of LookupTables (IIntReader); reads a uint8 (code and one byte) as int.
 */
namespace Ledger;

internal sealed partial class Value043 : IIntReader
{
    internal static readonly Value043 Value = new();

    public int ReadInt(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 2;
        return checked((int)(buffer[offset + 1]));
    }
}
