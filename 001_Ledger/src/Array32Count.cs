/*
 * Table value of LookupTables (IUIntReader); reads the count of an array32 (code and four big-endian bytes).
 */
namespace Ledger;

internal sealed partial class Array32Count : IUIntReader
{
    internal static readonly Array32Count Value = new();

    public uint ReadUInt(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 5;
        return BigEndian.ReadUInt32(buffer, offset + 1);
    }
}
