/*
 * Table value of LookupTables (IDoubleReader); reads an int32 (code and four big-endian bytes) as double.
 */
namespace Ledger;

internal sealed partial class Int32AsDouble : IDoubleReader
{
    internal static readonly Int32AsDouble Value = new();

    public double Read(byte[] buffer, int offset, out int length)
    {
        length = 5;
        return checked((double)((int)BigEndian.ReadUInt32(buffer, offset + 1)));
    }
}
