/*
 * Call proxy; reads the formal name of a column.
 */
namespace Ledger;

internal static partial class ColumnDefinitionFormal
{
    internal static string Invoke(IColumnDefinition column) => column.Formal;
}
