/*
 * Table value of LookupTables (IUIntReader); reads the count of an array32 (code and four big-endian bytes).
 */
namespace Ledger;

internal sealed partial class Value095 : IUIntReader
{
    internal static readonly Value095 Value = new();

    public uint ReadUInt(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 5;
        return BigEndian.ReadUInt32(buffer, offset + 1);
    }
}
