/*
 * Call proxy; reads the outbound references of a graph node.
 */
#nullable enable
namespace Ledger;

internal static partial class GraphNodeOutbound
{
    internal static global::System.Collections.Generic.ICollection<IReferenceInfo> Get(IGraphNode node) => node.Outbound;
}
