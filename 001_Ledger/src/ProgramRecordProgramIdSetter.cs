/*
 * Call proxy; sets the program id of a program record.
 */
namespace Ledger;

internal static partial class ProgramRecordProgramIdSetter
{
    internal static void Invoke(ProgramRecord record, string programId) => record.ProgramId = programId;
}
