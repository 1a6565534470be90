/*
 * Table value of LookupTables (IFloatReader); reads an int16 (code and two big-endian bytes) as float.
 */
namespace Ledger;

internal sealed partial class Int16AsFloat : IFloatReader
{
    internal static readonly Int16AsFloat Value = new();

    public float ReadSingle(byte[] buffer, int offset, out int read)
    {
        read = 3;
        return checked((float)((short)BigEndian.ReadUInt16(buffer, offset + 1)));
    }
}
