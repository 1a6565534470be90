/*
 * Call proxy; sets the formal name of a program record.
 */
namespace Ledger;

internal static partial class ProgramRecordFormalSetter
{
    internal static void Invoke(ProgramRecord record, string formal) => record.Formal = formal;
}
