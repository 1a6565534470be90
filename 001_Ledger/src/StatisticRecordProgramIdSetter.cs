/*
 * Call proxy; sets the program id of a statistic.
 */
namespace Ledger;

internal static partial class StatisticRecordProgramIdSetter
{
    internal static void Apply(StatisticRecord record, string programId) => record.ProgramId = programId;
}
