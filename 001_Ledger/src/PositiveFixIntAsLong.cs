/*
 * Table value of LookupTables (IBlockReader); reads a positive fixint (the value is the code itself) as long.
 */
namespace Ledger;

internal sealed partial class PositiveFixIntAsLong : IBlockReader
{
    internal static readonly PositiveFixIntAsLong Value = new();

    public long ReadInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 1;
        return checked((long)(buffer[offset]));
    }
}
