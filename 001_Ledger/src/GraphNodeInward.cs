/*
 * Call proxy; reads the keyed inward references of a graph node.
 */
#nullable enable
namespace Ledger;

internal static partial class GraphNodeInward
{
    internal static global::System.Collections.Generic.IDictionary<string, IReferenceInfo?> Get(IGraphNode node) => node.Inward;
}
