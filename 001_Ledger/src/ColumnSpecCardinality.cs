/*
 * Call proxy; reads the cardinality of a column structure.
 */
namespace Ledger;

internal static partial class ColumnSpecCardinality
{
    internal static BelteRia.Reference.Cardinality Invoke(IColumnSpec structure) => structure.Cardinality;
}
