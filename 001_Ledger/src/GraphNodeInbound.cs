/*
 * Call proxy; reads the inbound (mirrored) references of a graph node.
 */
#nullable enable
namespace Ledger;

internal static partial class GraphNodeInbound
{
    internal static global::System.Collections.Generic.ICollection<IReferenceInfo> Get(IGraphNode node) => node.Inbound;

    internal static global::System.Collections.Generic.ICollection<IReferenceInfo> Invoke(IGraphNode node) => node.Inbound;
}
