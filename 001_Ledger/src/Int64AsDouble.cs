/*
 * Table value of LookupTables (IDoubleReader); reads an int64 (code and eight big-endian bytes) as double.
 */
namespace Ledger;

internal sealed partial class Int64AsDouble : IDoubleReader
{
    internal static readonly Int64AsDouble Value = new();

    public double Read(byte[] buffer, int offset, out int length)
    {
        length = 9;
        return checked((double)((long)BigEndian.ReadUInt64(buffer, offset + 1)));
    }
}
