/*
 * A reader of LookupTables; reads a UInt32 at offset of buffer, reporting the bytes read through readSize.
 */
namespace Ledger;

internal partial interface LookupEntry14
{
    uint ReadUInt32(byte[] buffer, int offset, out int readSize);
}
