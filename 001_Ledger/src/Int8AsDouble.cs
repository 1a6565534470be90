/*
 * Table value of LookupTables (IDoubleReader); reads an int8 (code and one signed byte) as double.
 */
namespace Ledger;

internal sealed partial class Int8AsDouble : IDoubleReader
{
    internal static readonly Int8AsDouble Value = new();

    public double Read(byte[] buffer, int offset, out int length)
    {
        length = 2;
        return checked((double)((sbyte)buffer[offset + 1]));
    }
}
