/*
 * Table value of LookupTables (IBlockReader); reads a uint8 (code and one byte) as long.
 */
namespace Ledger;

internal sealed partial class UInt8AsLong : IBlockReader
{
    internal static readonly UInt8AsLong Value = new();

    public long ReadInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 2;
        return checked((long)(buffer[offset + 1]));
    }
}
