/*
 * Table value of LookupTables (IIntReader); reads a uint16 (code and two big-endian bytes) as int.
 */
namespace Ledger;

internal sealed partial class UInt16AsInt : IIntReader
{
    internal static readonly UInt16AsInt Value = new();

    public int ReadInt(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 3;
        return checked((int)(BigEndian.ReadUInt16(buffer, offset + 1)));
    }
}
