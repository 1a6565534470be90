/*
 * Table value of LookupTables (IFloatReader); reads a uint8 (code and one byte) as float.
 */
namespace Ledger;

internal sealed partial class UInt8AsFloat : IFloatReader
{
    internal static readonly UInt8AsFloat Value = new();

    public float ReadSingle(byte[] buffer, int offset, out int read)
    {
        read = 2;
        return checked((float)(buffer[offset + 1]));
    }
}
