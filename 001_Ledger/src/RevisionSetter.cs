/*
 * Call proxy; sets the revision id of a statistics request.
 */
namespace Ledger;

internal static partial class RevisionSetter
{
    internal static void Apply(StatisticsRevision revision, string revisionId) => revision.RevisionId = revisionId;
}
