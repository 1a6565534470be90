/*
 * Call proxy; reads the id (origin) of a column.
 */
namespace Ledger;

internal static partial class ColumnDefinitionOrigin
{
    internal static string Call(IColumnDefinition column) => column.Origin;

    internal static string Invoke(IColumnDefinition column) => Call(column);

    internal static string Get(IColumnDefinition column) => Call(column);
}
