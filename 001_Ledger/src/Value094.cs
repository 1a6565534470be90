/*
 * Table value of LookupTables (IUIntReader); reads the count of an array16 (code and two big-endian bytes).
 */
namespace Ledger;

internal sealed partial class Value094 : IUIntReader
{
    internal static readonly Value094 Value = new();

    public uint ReadUInt(byte[] buffer, int offset, out int bytesRead)
    {
        bytesRead = 3;
        return BigEndian.ReadUInt16(buffer, offset + 1);
    }
}
