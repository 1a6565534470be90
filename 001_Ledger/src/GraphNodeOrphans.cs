/*
 * Call proxy; reads the orphaned references of a graph node.
 */
#nullable enable
namespace Ledger;

internal static partial class GraphNodeOrphans
{
    internal static global::System.Collections.Generic.IDictionary<IReferenceInfo, OrphanKind> Get(IGraphNode node) => node.Orphans;
}
