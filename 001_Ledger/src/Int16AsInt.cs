/*
 * Table value of LookupTables (IIntReader); reads an int16 (code and two big-endian bytes) as int.
 */
namespace Ledger;

internal sealed partial class Int16AsInt : IIntReader
{
    internal static readonly Int16AsInt Value = new();

    public int ReadInt(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 3;
        return checked((int)((short)BigEndian.ReadUInt16(buffer, offset + 1)));
    }
}
