/*
 * Call proxy; reads the restriction of a column structure.
 */
namespace Ledger;

internal static partial class ColumnSpecRestriction
{
    internal static BelteRia.Reference.Restriction Resolve(IColumnSpec structure) => structure.Restriction;

    internal static BelteRia.Reference.Restriction Invoke(IColumnSpec structure) => Resolve(structure);
}
