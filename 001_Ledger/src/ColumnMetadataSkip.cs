/*
 * Call proxy; reads whether a column is skipped.
 */
namespace Ledger;

internal static partial class ColumnMetadataSkip
{
    internal static bool Invoke(ColumnMetadata column) => column.Skip;
}
