/*
 * Call proxy; reads the formal name of a graph node.
 */
#nullable enable
namespace Ledger;

internal static partial class GraphNodeFormal
{
    internal static string Get(IGraphNode node) => node.Formal;

    internal static string Invoke(IGraphNode node) => node.Formal;
}
