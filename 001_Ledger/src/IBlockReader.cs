/*
 * A reader of LookupTables; reads an Int64 at offset of buffer, reporting the bytes read through readSize.
 */
namespace Ledger;

internal partial interface IBlockReader
{
    long ReadInt64(byte[] buffer, int offset, out int readSize);
}
