/*
 * Table value of LookupTables (IDoubleReader); reads a uint8 (code and one byte) as double.
 */
namespace Ledger;

internal sealed partial class UInt8AsDouble : IDoubleReader
{
    internal static readonly UInt8AsDouble Value = new();

    public double Read(byte[] buffer, int offset, out int length)
    {
        length = 2;
        return checked((double)(buffer[offset + 1]));
    }
}
