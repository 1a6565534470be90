/*
 * Table value of LookupTables (IFloatReader); reads an int64 (code and eight big-endian bytes) as float.
 */
namespace Ledger;

internal sealed partial class Int64AsFloat : IFloatReader
{
    internal static readonly Int64AsFloat Value = new();

    public float ReadSingle(byte[] buffer, int offset, out int read)
    {
        read = 9;
        return checked((float)((long)BigEndian.ReadUInt64(buffer, offset + 1)));
    }
}
