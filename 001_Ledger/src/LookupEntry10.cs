/*
 * A reader of LookupTables; reads an Int16 at offset of buffer, reporting the bytes read through readSize.
 */
namespace Ledger;

internal partial interface LookupEntry10
{
    short ReadInt16(byte[] buffer, int offset, out int readSize);
}
