/*
 * Table value of LookupTables (IFloatReader); reads an int32 (code and four big-endian bytes) as float.
 */
namespace Ledger;

internal sealed partial class Int32AsFloat : IFloatReader
{
    internal static readonly Int32AsFloat Value = new();

    public float ReadSingle(byte[] buffer, int offset, out int read)
    {
        read = 5;
        return checked((float)((int)BigEndian.ReadUInt32(buffer, offset + 1)));
    }
}
