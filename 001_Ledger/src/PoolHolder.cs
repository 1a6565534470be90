/*
 * Call proxy; reads the attribute tags of a column.
 */
namespace Ledger;

internal static partial class PoolHolder
{
    internal static System.Collections.Generic.IEnumerable<ITaggedValue> Invoke(IColumnDefinition column) => column.AttributeTags;
}
