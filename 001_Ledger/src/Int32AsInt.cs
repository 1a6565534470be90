/*
 * Table value of LookupTables (IIntReader); reads an int32 (code and four big-endian bytes) as int.
 */
namespace Ledger;

internal sealed partial class Int32AsInt : IIntReader
{
    internal static readonly Int32AsInt Value = new();

    public int ReadInt(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 5;
        return checked((int)((int)BigEndian.ReadUInt32(buffer, offset + 1)));
    }
}
