/*
 * Call proxy; sets the program id of a program stamp.
 */
namespace Ledger;

internal static partial class ProgramStampProgramIdSetter
{
    internal static void Invoke(ProgramStamp stamp, string programId) => stamp.ProgramId = programId;
}
