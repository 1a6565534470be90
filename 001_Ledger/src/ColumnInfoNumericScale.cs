/*
 * Call proxy; reads the numeric scale of a column's base data.
 */
namespace Ledger;

internal static partial class ColumnInfoNumericScale
{
    internal static int Invoke(IColumnInfo info) => info.NumericScale;
}
