/*
 * Table value of LookupTables (IBlockReader); reads an int8 (code and one signed byte) as long.
 */
namespace Ledger;

internal sealed partial class Value053 : IBlockReader
{
    internal static readonly Value053 Value = new();

    public long ReadInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 2;
        return checked((long)((sbyte)buffer[offset + 1]));
    }
}
