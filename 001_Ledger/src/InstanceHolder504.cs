/*
 * Call proxy; reads the structure of a column.
 */
namespace Ledger;

internal static partial class InstanceHolder504
{
    internal static IColumnSpec Invoke(IColumnDefinition column) => column.Structure;
}
