/*
 * Table value of LookupTables (IDoubleReader); reads a negative fixint (the code read as a signed byte) as double.
 */
namespace Ledger;

internal sealed partial class NegativeFixIntAsDouble : IDoubleReader
{
    internal static readonly NegativeFixIntAsDouble Value = new();

    public double Read(byte[] buffer, int offset, out int length)
    {
        length = 1;
        return checked((double)((sbyte)buffer[offset]));
    }
}
