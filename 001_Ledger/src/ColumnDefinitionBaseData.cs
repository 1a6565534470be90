/*
 * Call proxy; reads the base data of a column.
 */
namespace Ledger;

internal static partial class ColumnDefinitionBaseData
{
    internal static IColumnInfo Invoke(IColumnDefinition column) => column.BaseData;
}
