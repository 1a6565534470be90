/*
 * Call proxy; sets the principal of a statistic.
 */
namespace Ledger;

internal static partial class InstanceHolder232
{
    internal static void Apply(StatisticRecord record, string principal) => record.Principal = principal;
}
