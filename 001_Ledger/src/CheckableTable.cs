/*
 * Call proxy; creates LookupTables' table of ICheckable readers, one slot per format code.
 */
namespace Ledger;

internal static partial class CheckableTable
{
    internal static ICheckable[] Create(int size) => new ICheckable[size];
}
