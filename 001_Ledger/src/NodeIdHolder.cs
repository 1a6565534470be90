/*
 * Call proxy; the discovery (class) id of a graph node (GraphLoader).
 */
namespace Ledger;

internal static partial class NodeIdHolder
{
    internal static BelteRia.Identity.ShortId Invoke(IGraphNode node) => node.DiscoveryId;
}
