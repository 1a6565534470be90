/*
 * Table value of LookupTables (IDoubleReader); reads a float32 (code and four big-endian bytes) as double.
 */
namespace Ledger;

internal sealed partial class Float32AsDouble : IDoubleReader
{
    internal static readonly Float32AsDouble Value = new();

    public double Read(byte[] buffer, int offset, out int length)
    {
        length = 5;
        return (double)BigEndian.ReadSingle(buffer, offset + 1);
    }
}
