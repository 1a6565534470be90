/*
 * Call proxy; sets the key of a column.
 */
namespace Ledger;

internal static partial class ColumnDefinitionKeySetter
{
    internal static void Invoke(IColumnDefinition column, int key) => column.Key = key;
}
