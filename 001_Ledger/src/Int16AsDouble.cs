/*
 * Table value of LookupTables (IDoubleReader); reads an int16 (code and two big-endian bytes) as double.
 */
namespace Ledger;

internal sealed partial class Int16AsDouble : IDoubleReader
{
    internal static readonly Int16AsDouble Value = new();

    public double Read(byte[] buffer, int offset, out int length)
    {
        length = 3;
        return checked((double)((short)BigEndian.ReadUInt16(buffer, offset + 1)));
    }
}
