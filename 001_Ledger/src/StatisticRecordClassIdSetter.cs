/*
 * Call proxy; sets the class id of a statistic.
 */
namespace Ledger;

internal static partial class StatisticRecordClassIdSetter
{
    internal static void Apply(StatisticRecord record, string classId) => record.ClassId = classId;
}
