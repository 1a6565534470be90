/*
 * Call proxy; sets the class id of a statistic.
 */
namespace Ledger;

internal static partial class InstanceHolder433
{
    internal static void Apply(StatisticRecord record, string classId) => record.ClassId = classId;
}
