/*
 * A reader of LookupTables; reads a UInt64 at offset of buffer, reporting the bytes read through readSize.
 */
namespace Ledger;

internal partial interface IHashCalculator
{
    ulong ReadUInt64(byte[] buffer, int offset, out int readSize);
}
