/*
 * Call proxy; whether a graph node is the principal one.
 */
namespace Ledger;

internal static partial class GraphNodePrincipal
{
    internal static bool Invoke(IGraphNode node) => node.Principal;
}
