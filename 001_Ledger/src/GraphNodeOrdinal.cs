/*
 * Call proxy; the ordinal of a graph node, which its feed carries (GraphLoader).
 */
namespace Ledger;

internal static partial class GraphNodeOrdinal
{
    internal static int Invoke(IGraphNode node) => node.Ordinal;
}
