/*
 * Table value of LookupTables (IDoubleReader); reads an int16 (code and two big-endian bytes) as double.
 */
namespace Ledger;

internal sealed partial class Value080 : IDoubleReader
{
    internal static readonly Value080 Value = new();

    public double Read(byte[] buffer, int offset, out int length)
    {
        length = 3;
        return checked((double)((short)BigEndian.ReadUInt16(buffer, offset + 1)));
    }
}
