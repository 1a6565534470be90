/*
 * Call proxy; reads the discovery id of a graph node.
 */
#nullable enable
namespace Ledger;

internal static partial class NodeIdAccessor
{
    internal static global::BelteRia.Identity.ShortId Get(IGraphNode node) => node.DiscoveryId;
}
