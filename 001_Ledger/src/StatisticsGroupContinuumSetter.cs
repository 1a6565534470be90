/*
 * Call proxy; sets the continuum of a statistics group.
 */
namespace Ledger;

internal static partial class StatisticsGroupContinuumSetter
{
    internal static void Apply(StatisticsGroup group, global::BelteRia.Acid.Interfaces.IContinuum continuum) => group.Continuum = continuum;
}
