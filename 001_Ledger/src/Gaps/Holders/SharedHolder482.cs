/*
 * Gap: call proxy; reads the program id of a revisioned program.
 */
#nullable enable
namespace Ledger;

internal static partial class SharedHolder482
{
    internal static global::BelteRia.Identity.ShortId Call(IRevisionedProgram program) => program.ProgramId;
}
