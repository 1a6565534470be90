/*
 * Table value of LookupTables (IFloatReader); reads a negative fixint (the code read as a signed byte) as float.
 */
namespace Ledger;

internal sealed partial class Value025 : IFloatReader
{
    internal static readonly Value025 Value = new();

    public float ReadSingle(byte[] buffer, int offset, out int read)
    {
        read = 1;
        return checked((float)((sbyte)buffer[offset]));
    }
}
