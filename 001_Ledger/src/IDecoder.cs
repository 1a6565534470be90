/*
 * A reader of LookupTables; reads the header of an extension at offset of buffer, reporting the bytes read through readSize.
 */
namespace Ledger;

internal partial interface IDecoder
{
    PayloadHeader ReadHeader(byte[] buffer, int offset, out int readSize);
}
