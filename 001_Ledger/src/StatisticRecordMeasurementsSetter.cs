/*
 * Call proxy; sets the measurements of a statistic.
 */
namespace Ledger;

internal static partial class StatisticRecordMeasurementsSetter
{
    internal static void Apply(StatisticRecord record, global::System.Collections.Generic.IEnumerable<global::BelteRia.Bind.Interfaces.IMeasurement> measurements) => record.Measurements = measurements;
}
