/*
 * Call proxy; reads the discovery id of an import summary.
 */
#nullable enable
namespace Ledger;

internal static partial class RangeDefaults
{
    internal static global::BelteRia.Identity.ShortId Read(IImportSummary summary) => summary.DiscoveryId;
}
