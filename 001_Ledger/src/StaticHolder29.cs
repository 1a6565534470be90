/*
 * Call proxy; reads the program id of a revision reference.
 */
namespace Ledger;

internal static partial class StaticHolder29
{
    internal static string Invoke(IRevisionRef reference) => reference.ProgramId;
}
