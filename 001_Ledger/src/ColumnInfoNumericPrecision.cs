/*
 * Call proxy; reads the numeric precision of a column's base data.
 */
namespace Ledger;

internal static partial class ColumnInfoNumericPrecision
{
    internal static int Invoke(IColumnInfo info) => info.NumericPrecision;
}
