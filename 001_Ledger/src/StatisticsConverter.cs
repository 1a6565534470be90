/*
 * Call proxy; the wire form (StatisticsGroup) of write statistics.
 */
using BelteRia.Bind.Interfaces;

namespace Ledger;

internal static partial class StatisticsConverter
{
    internal static StatisticsGroup Convert(IStatistics statistics) => statistics as StatisticsGroup ?? new StatisticsGroup(statistics.Continuum, statistics.Stats, statistics.ReadHash, statistics.LinearId8);
}
