/*
 * Table value of LookupTables (IBlockReader); reads an int8 (code and one signed byte) as long.
 */
namespace Ledger;

internal sealed partial class Int8AsLong : IBlockReader
{
    internal static readonly Int8AsLong Value = new();

    public long ReadInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 2;
        return checked((long)((sbyte)buffer[offset + 1]));
    }
}
