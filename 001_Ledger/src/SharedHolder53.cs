/*
 * Call proxy; reads the formal name of a column.
 */
namespace Ledger;

internal static partial class SharedHolder53
{
    internal static string Invoke(IColumnDefinition column) => column.Formal;
}
