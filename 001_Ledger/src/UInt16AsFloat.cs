/*
 * Table value of LookupTables (IFloatReader); reads a uint16 (code and two big-endian bytes) as float.
 */
namespace Ledger;

internal sealed partial class UInt16AsFloat : IFloatReader
{
    internal static readonly UInt16AsFloat Value = new();

    public float ReadSingle(byte[] buffer, int offset, out int read)
    {
        read = 3;
        return checked((float)(BigEndian.ReadUInt16(buffer, offset + 1)));
    }
}
