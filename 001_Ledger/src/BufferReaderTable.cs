/*
 * Call proxy; creates LookupTables' table of IBufferReader readers, one slot per format code.
 */
namespace Ledger;

internal static partial class BufferReaderTable
{
    internal static IBufferReader[] Create(int size) => new IBufferReader[size];
}
