/*
 * Call proxy; reads the element of a graph node.
 */
namespace Ledger;

internal static partial class GraphNodeElement
{
    internal static IElement Get(IGraphNode node) => node.Element;

    internal static IElement Invoke(IGraphNode node) => node.Element;
}
