/*
 * Call proxy; reads the namespace of a column, the key of its alias.
 */
namespace Ledger;

internal static partial class ColumnDefinitionNs
{
    internal static string Invoke(IColumnDefinition column) => column.Ns;
    internal static string Get(IColumnDefinition column) => Invoke(column);
}
