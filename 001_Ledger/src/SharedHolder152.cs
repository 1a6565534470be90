/*
 * Call proxy; reads the base data of a column.
 */
namespace Ledger;

internal static partial class SharedHolder152
{
    internal static IColumnInfo Invoke(IColumnDefinition column) => column.BaseData;
}
