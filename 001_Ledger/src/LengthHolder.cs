/*
 * Call proxy; reads the maximum length of a column's base data.
 */
namespace Ledger;

internal static partial class LengthHolder
{
    internal static int Invoke(IColumnInfo info) => info.MaximumLength;
}
