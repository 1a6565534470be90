/*
 * Call proxy; creates LookupTables' table of IBlockReader readers, one slot per format code.
 */
namespace Ledger;

internal static partial class TableFactory12
{
    internal static IBlockReader[] Create(int size) => new IBlockReader[size];
}
