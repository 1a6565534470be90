/*
 * Table value of LookupTables (IUIntReader); reads the count of an array16 (code and two big-endian bytes).
 */
namespace Ledger;

internal sealed partial class Array16Count : IUIntReader
{
    internal static readonly Array16Count Value = new();

    public uint ReadUInt(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 3;
        return BigEndian.ReadUInt16(buffer, offset + 1);
    }
}
