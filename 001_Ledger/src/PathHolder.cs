/*
 * Call proxy; reads the namespace of a column, the key of its alias.
 */
namespace Ledger;

internal static partial class PathHolder
{
    internal static string Invoke(IColumnDefinition column) => column.Ns;
    internal static string Get(IColumnDefinition column) => Invoke(column);
}
