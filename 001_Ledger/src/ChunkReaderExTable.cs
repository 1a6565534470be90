/*
 * Call proxy; creates LookupTables' table of IChunkReaderEx readers, one slot per format code.
 */
namespace Ledger;

internal static partial class ChunkReaderExTable
{
    internal static IChunkReaderEx[] Create(int size) => new IChunkReaderEx[size];
}
