/*
 * Table value of LookupTables (IIntReader); reads an int32 (code and four big-endian bytes) as int.
 */
namespace Ledger;

internal sealed partial class Value048 : IIntReader
{
    internal static readonly Value048 Value = new();

    public int ReadInt(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 5;
        return checked((int)((int)BigEndian.ReadUInt32(buffer, offset + 1)));
    }
}
