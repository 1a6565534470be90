/*
 * Call proxy; reads the native type name of a column's base data.
 */
namespace Ledger;

internal static partial class ColumnInfoSystemType
{
    internal static string Invoke(IColumnInfo info) => info.SystemType;
}
