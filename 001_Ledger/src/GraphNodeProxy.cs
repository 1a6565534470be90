/*
 * Call proxy; tells whether a graph node is a proxy.
 */
#nullable enable
namespace Ledger;

internal static partial class GraphNodeProxy
{
    internal static bool Get(IGraphNode node) => node.Proxy;
}
