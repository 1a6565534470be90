/*
 * Call proxy; reads how a column structure is interpreted.
 */
namespace Ledger;

internal static partial class ColumnSpecInterpret
{
    internal static BelteRia.Reference.Interpret Resolve(IColumnSpec structure) => structure.Interpret;

    internal static BelteRia.Reference.Interpret Invoke(IColumnSpec structure) => Resolve(structure);
}
