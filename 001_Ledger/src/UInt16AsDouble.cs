/*
 * Table value of LookupTables (IDoubleReader); reads a uint16 (code and two big-endian bytes) as double.
 */
namespace Ledger;

internal sealed partial class UInt16AsDouble : IDoubleReader
{
    internal static readonly UInt16AsDouble Value = new();

    public double Read(byte[] buffer, int offset, out int length)
    {
        length = 3;
        return checked((double)(BigEndian.ReadUInt16(buffer, offset + 1)));
    }
}
