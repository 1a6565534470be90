/*
 * Table value of LookupTables (IBlockReader); reads a negative fixint (the code read as a signed byte) as long.
 */
namespace Ledger;

internal sealed partial class NegativeFixIntAsLong : IBlockReader
{
    internal static readonly NegativeFixIntAsLong Value = new();

    public long ReadInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 1;
        return checked((long)((sbyte)buffer[offset]));
    }
}
