/*
 * Call proxy; reads the program id of a revisioned program.
 */
namespace Ledger;

internal static partial class RevisionedProgramProgramId
{
    internal static global::BelteRia.Identity.ShortId Get(IRevisionedProgram program) => program.ProgramId;

    internal static global::BelteRia.Identity.ShortId Call(IRevisionedProgram program) => program.ProgramId;
}
