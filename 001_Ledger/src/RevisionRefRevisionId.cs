/*
 * Call proxy; reads the revision id of a revision reference.
 */
namespace Ledger;

internal static partial class RevisionRefRevisionId
{
    internal static string Invoke(IRevisionRef reference) => reference.RevisionId;
}
