/*
 * Call proxy; sets the statistics of a statistics group.
 */
namespace Ledger;

internal static partial class StatisticsGroupStatsSetter
{
    internal static void Apply(StatisticsGroup group, global::System.Collections.Generic.IEnumerable<global::BelteRia.Bind.Interfaces.IStatistic> stats) => group.Stats = stats;
}
