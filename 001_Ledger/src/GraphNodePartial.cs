/*
 * Call proxy; tells whether a graph node is partial.
 */
#nullable enable
namespace Ledger;

internal static partial class GraphNodePartial
{
    internal static bool Get(IGraphNode node) => node.Partial;
}
