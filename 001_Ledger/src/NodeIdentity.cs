/*
 * Call proxy; reads the element id of a graph node.
 */
#nullable enable
namespace Ledger;

internal static partial class NodeIdentity
{
    internal static global::BelteRia.Identity.ShortId Get(IGraphNode node) => node.DiscoveryId;
    internal static BelteRia.Identity.ShortId Invoke(IGraphNode node) => node.DiscoveryId;
}
