/*
 * Call proxy; creates LookupTables' table of IChunkReader readers, one slot per format code.
 */
namespace Ledger;

internal static partial class ChunkReaderTable
{
    internal static IChunkReader[] Create(int size) => new IChunkReader[size];
}
