/*
 * Table value of LookupTables (IFloatReader); reads a uint32 (code and four big-endian bytes) as float.
 */
namespace Ledger;

internal sealed partial class Value068 : IFloatReader
{
    internal static readonly Value068 Value = new();

    public float ReadSingle(byte[] buffer, int offset, out int read)
    {
        read = 5;
        return checked((float)(BigEndian.ReadUInt32(buffer, offset + 1)));
    }
}
