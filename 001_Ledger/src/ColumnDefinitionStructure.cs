/*
 * Call proxy; reads the structure of a column.
 */
namespace Ledger;

internal static partial class ColumnDefinitionStructure
{
    internal static IColumnSpec Invoke(IColumnDefinition column) => column.Structure;
}
