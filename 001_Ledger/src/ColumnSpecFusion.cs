/*
 * Call proxy; reads the fusion of a column structure.
 */
namespace Ledger;

internal static partial class ColumnSpecFusion
{
    internal static BelteRia.Reference.Fusion Resolve(IColumnSpec structure) => structure.Fusion;

    internal static BelteRia.Reference.Fusion Invoke(IColumnSpec structure) => Resolve(structure);
}
