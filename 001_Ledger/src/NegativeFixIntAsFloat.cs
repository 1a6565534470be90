/*
 * Table value of LookupTables (IFloatReader); reads a negative fixint (the code read as a signed byte) as float.
 */
namespace Ledger;

internal sealed partial class NegativeFixIntAsFloat : IFloatReader
{
    internal static readonly NegativeFixIntAsFloat Value = new();

    public float ReadSingle(byte[] buffer, int offset, out int read)
    {
        read = 1;
        return checked((float)((sbyte)buffer[offset]));
    }
}
