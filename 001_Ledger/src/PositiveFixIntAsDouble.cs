/*
 * Table value of LookupTables (IDoubleReader); reads a positive fixint (the value is the code itself) as double.
 */
namespace Ledger;

internal sealed partial class PositiveFixIntAsDouble : IDoubleReader
{
    internal static readonly PositiveFixIntAsDouble Value = new();

    public double Read(byte[] buffer, int offset, out int length)
    {
        length = 1;
        return checked((double)(buffer[offset]));
    }
}
