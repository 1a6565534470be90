/*
 * Table value of LookupTables (IIntReader); reads a uint32 (code and four big-endian bytes) as int.
 */
namespace Ledger;

internal sealed partial class UInt32AsInt : IIntReader
{
    internal static readonly UInt32AsInt Value = new();

    public int ReadInt(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 5;
        return checked((int)(BigEndian.ReadUInt32(buffer, offset + 1)));
    }
}
