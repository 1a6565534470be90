/*
 * Table value of LookupTables (IFloatReader); reads an int8 (code and one signed byte) as float.
 */
namespace Ledger;

internal sealed partial class Value070 : IFloatReader
{
    internal static readonly Value070 Value = new();

    public float ReadSingle(byte[] buffer, int offset, out int read)
    {
        read = 2;
        return checked((float)((sbyte)buffer[offset + 1]));
    }
}
