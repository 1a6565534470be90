/*
 * Call proxy; reads the structure of a column.
 */
namespace Ledger;

internal static partial class InstanceHolder074
{
    internal static IColumnSpec Invoke(ColumnMetadata column) => column.Structure;
}
