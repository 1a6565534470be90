/*
 * Call proxy; sets the principal of a statistic.
 */
namespace Ledger;

internal static partial class StatisticRecordPrincipalSetter
{
    internal static void Apply(StatisticRecord record, string principal) => record.Principal = principal;
}
