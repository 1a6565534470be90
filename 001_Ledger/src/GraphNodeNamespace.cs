/*
 * Call proxy; reads the namespace of a graph node.
 */
#nullable enable
namespace Ledger;

internal static partial class GraphNodeNamespace
{
    internal static string Get(IGraphNode node) => node.Namespace;

    internal static string Invoke(IGraphNode node) => node.Namespace;
}
