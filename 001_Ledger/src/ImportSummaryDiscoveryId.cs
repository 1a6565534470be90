/*
 * Call proxy; reads the discovery id of a proposal.
 */
#nullable enable
namespace Ledger;

internal static partial class ImportSummaryDiscoveryId
{
    internal static global::BelteRia.Identity.ShortId Invoke(IImportSummary proposal) => proposal.DiscoveryId;
    internal static global::BelteRia.Identity.ShortId Read(IImportSummary summary) => summary.DiscoveryId;
}
