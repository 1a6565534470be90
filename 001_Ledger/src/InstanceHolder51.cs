/*
 * Call proxy; sets the program id of a program stamp.
 */
namespace Ledger;

internal static partial class InstanceHolder51
{
    internal static void Invoke(ProgramStamp stamp, string programId) => stamp.ProgramId = programId;
}
