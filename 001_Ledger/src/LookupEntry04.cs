/*
 * A reader of LookupTables; reads a byte at offset of buffer, reporting the bytes read through readSize.
 */
namespace Ledger;

internal partial interface LookupEntry04
{
    byte ReadByte(byte[] buffer, int offset, out int readSize);
}
