/*
 * Table value of LookupTables (IDoubleReader); reads a uint32 (code and four big-endian bytes) as double.
 */
namespace Ledger;

internal sealed partial class UInt32AsDouble : IDoubleReader
{
    internal static readonly UInt32AsDouble Value = new();

    public double Read(byte[] buffer, int offset, out int length)
    {
        length = 5;
        return checked((double)(BigEndian.ReadUInt32(buffer, offset + 1)));
    }
}
