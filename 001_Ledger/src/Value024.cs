/*
 * Table value of LookupTables (IBlockReader); reads a negative fixint (the code read as a signed byte) as long.
 */
namespace Ledger;

internal sealed partial class Value024 : IBlockReader
{
    internal static readonly Value024 Value = new();

    public long ReadInt64(byte[] buffer, int offset, out int readSize)
    {
        readSize = 1;
        return checked((long)((sbyte)buffer[offset]));
    }
}
