/*
 * Call proxy; reads the outbound references of a graph node to owners already loaded.
 */
#nullable enable
namespace Ledger;

internal static partial class GraphNodeOutboundC
{
    internal static global::System.Collections.Generic.ICollection<IReferenceInfo> Get(IGraphNode node) => node.OutboundC;
}
