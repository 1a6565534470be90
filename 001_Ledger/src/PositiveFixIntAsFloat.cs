/*
 * Table value of LookupTables (IFloatReader); reads a positive fixint (the value is the code itself) as float.
 */
namespace Ledger;

internal sealed partial class PositiveFixIntAsFloat : IFloatReader
{
    internal static readonly PositiveFixIntAsFloat Value = new();

    public float ReadSingle(byte[] buffer, int offset, out int read)
    {
        read = 1;
        return checked((float)(buffer[offset]));
    }
}
