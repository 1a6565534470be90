/*
 * Call proxy; the program key of a mount record.
 */
namespace Ledger;

internal static partial class MountRecordProgramId
{
    internal static string Get(IMountRecord record) => record.ProgramId;
}
