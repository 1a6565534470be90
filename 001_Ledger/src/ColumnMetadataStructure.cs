/*
 * Call proxy; reads the structure of a column.
 */
namespace Ledger;

internal static partial class ColumnMetadataStructure
{
    internal static IColumnSpec Invoke(ColumnMetadata column) => column.Structure;
}
