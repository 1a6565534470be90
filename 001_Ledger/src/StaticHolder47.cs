/*
 * Call proxy; reads the revision id of a revision reference.
 */
namespace Ledger;

internal static partial class StaticHolder47
{
    internal static string Invoke(IRevisionRef reference) => reference.RevisionId;
}
