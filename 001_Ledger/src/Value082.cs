/*
 * Table value of LookupTables (IDoubleReader); reads an int64 (code and eight big-endian bytes) as double.
 */
namespace Ledger;

internal sealed partial class Value082 : IDoubleReader
{
    internal static readonly Value082 Value = new();

    public double Read(byte[] buffer, int offset, out int length)
    {
        length = 9;
        return checked((double)((long)BigEndian.ReadUInt64(buffer, offset + 1)));
    }
}
