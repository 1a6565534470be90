/*
 * Call proxy; reads the program id of a revision reference.
 */
namespace Ledger;

internal static partial class RevisionRefProgramId
{
    internal static string Invoke(IRevisionRef reference) => reference.ProgramId;
}
