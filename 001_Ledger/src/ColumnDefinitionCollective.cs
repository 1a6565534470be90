/*
 * Call proxy; reads the collective of a column.
 */
namespace Ledger;

internal static partial class ColumnDefinitionCollective
{
    internal static BelteRia.Reference.Collective Invoke(IColumnDefinition column) => column.Collective;
}
