/*
 * A reader of LookupTables; reads the size in bytes of the token at offset of buffer.
 */
namespace Ledger;

internal partial interface IChunkReader
{
    int ReadNext(byte[] buffer, int offset);
}
