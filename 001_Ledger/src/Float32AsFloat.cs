/*
 * Table value of LookupTables (IFloatReader); reads a float32 (code and four big-endian bytes) as float.
 */
namespace Ledger;

internal sealed partial class Float32AsFloat : IFloatReader
{
    internal static readonly Float32AsFloat Value = new();

    public float ReadSingle(byte[] buffer, int offset, out int read)
    {
        read = 5;
        return (float)BigEndian.ReadSingle(buffer, offset + 1);
    }
}
