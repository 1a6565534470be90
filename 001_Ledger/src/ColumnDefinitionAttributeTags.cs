/*
 * Call proxy; reads the attribute tags of a column.
 */
namespace Ledger;

internal static partial class ColumnDefinitionAttributeTags
{
    internal static System.Collections.Generic.IEnumerable<ITaggedValue> Invoke(IColumnDefinition column) => column.AttributeTags;
}
