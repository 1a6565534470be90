/*
 * Table value of LookupTables (IFloatReader); reads a uint64 (code and eight big-endian bytes) as float.
 */
namespace Ledger;

internal sealed partial class UInt64AsFloat : IFloatReader
{
    internal static readonly UInt64AsFloat Value = new();

    public float ReadSingle(byte[] buffer, int offset, out int read)
    {
        read = 9;
        return checked((float)(BigEndian.ReadUInt64(buffer, offset + 1)));
    }
}
