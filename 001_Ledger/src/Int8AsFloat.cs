/*
 * Table value of LookupTables (IFloatReader); reads an int8 (code and one signed byte) as float.
 */
namespace Ledger;

internal sealed partial class Int8AsFloat : IFloatReader
{
    internal static readonly Int8AsFloat Value = new();

    public float ReadSingle(byte[] buffer, int offset, out int read)
    {
        read = 2;
        return checked((float)((sbyte)buffer[offset + 1]));
    }
}
