/*
 * ReferenceRecord's lock checks read each paired column's state from its basis and its
 * Collective: spawned when the store spawns its values (an identity column), bound when it must
 * hold a value (not nullable), aggregated when it gathers several values (a Collective other than
 * Absent or NotSet). A column with no basis (a key column) is neither spawned nor unbound.
 */
using BelteRia.Reference;

namespace Ledger;

internal static partial class ColumnStates
{
    internal static bool Unspawned(this IColumnDefinition column) => column.Basis?.Identity != true;

    internal static bool Unbound(this IColumnDefinition column) => column.Basis?.Nullable == true;

    internal static bool Unaggregated(this IColumnDefinition column) =>
        column.Collective == Collective.Absent || column.Collective == Collective.NotSet;
}
