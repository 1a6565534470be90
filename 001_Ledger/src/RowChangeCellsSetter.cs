/*
 * Call proxy; sets the cells of a row change.
 */
namespace Ledger;

internal static partial class RowChangeCellsSetter
{
    internal static void Invoke(IRowChange change, System.Collections.Generic.IEnumerable<IKeyValueEntry> cells) => change.Cells = cells;
}
