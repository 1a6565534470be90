/*
 * Call proxy; reads the cells of a row change.
 */
namespace Ledger;

internal static partial class RowChangeCells
{
    internal static System.Collections.Generic.IEnumerable<IKeyValueEntry> Invoke(IRowChange change) => change.Cells;
}
