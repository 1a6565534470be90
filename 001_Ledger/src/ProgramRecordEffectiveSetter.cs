/*
 * Call proxy; sets the effective time of a program record.
 */
namespace Ledger;

internal static partial class ProgramRecordEffectiveSetter
{
    internal static void Invoke(ProgramRecord record, System.DateTime effective) => record.Effective = effective;
}
