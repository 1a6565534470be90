/*
 * Call proxy; creates LookupTables' table of ICheckable readers, one slot per format code.
 */
namespace Ledger;

internal static partial class TableFactory03
{
    internal static ICheckable[] Create(int size) => new ICheckable[size];
}
