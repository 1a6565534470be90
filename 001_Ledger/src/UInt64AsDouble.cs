/*
 * Table value of LookupTables (IDoubleReader); reads a uint64 (code and eight big-endian bytes) as double.
 */
namespace Ledger;

internal sealed partial class UInt64AsDouble : IDoubleReader
{
    internal static readonly UInt64AsDouble Value = new();

    public double Read(byte[] buffer, int offset, out int length)
    {
        length = 9;
        return checked((double)(BigEndian.ReadUInt64(buffer, offset + 1)));
    }
}
