/*
 * Table value of LookupTables (IFloatReader); reads a uint32 (code and four big-endian bytes) as float.
 */
namespace Ledger;

internal sealed partial class UInt32AsFloat : IFloatReader
{
    internal static readonly UInt32AsFloat Value = new();

    public float ReadSingle(byte[] buffer, int offset, out int read)
    {
        read = 5;
        return checked((float)(BigEndian.ReadUInt32(buffer, offset + 1)));
    }
}
