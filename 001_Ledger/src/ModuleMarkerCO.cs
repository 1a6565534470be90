/*
 * Call proxy; reads the discovery id of a proposal.
 */
#nullable enable
namespace Ledger;

internal static partial class ModuleMarkerCO
{
    internal static global::BelteRia.Identity.ShortId Invoke(IImportSummary proposal) => proposal.DiscoveryId;
}
