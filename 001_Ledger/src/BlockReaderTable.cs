/*
 * Call proxy; creates LookupTables' table of IBlockReader readers, one slot per format code.
 */
namespace Ledger;

internal static partial class BlockReaderTable
{
    internal static IBlockReader[] Create(int size) => new IBlockReader[size];
}
