/*
 * Gap: call proxy; reads the cardinality of a column structure.
 */
namespace Ledger;

internal static partial class SharedHolder362
{
    internal static BelteRia.Reference.Cardinality Resolve(IColumnSpec structure) => structure.Cardinality;

    internal static BelteRia.Reference.Cardinality Invoke(IColumnSpec structure) => Resolve(structure);
}
