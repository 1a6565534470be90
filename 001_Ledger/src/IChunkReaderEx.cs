/*
 * A reader of LookupTables; reads the entry count of a map header at offset of buffer, reporting the bytes read through readSize.
 */
namespace Ledger;

internal partial interface IChunkReaderEx
{
    int ReadMapHeader(byte[] buffer, int offset, out int readSize);
}
