/*
 * Call proxy; the program code ApiRouter writes a registry's profiles under.
 */
namespace Ledger;

internal static partial class ProfileProgramCode
{
    internal static int Call() => ProgramIds.Profile;
}
