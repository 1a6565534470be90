namespace Ledger;

internal static partial class GraphNodeElement
{
    internal static IElement caed5297cf7f08853e5af9b88b6141788(IGraphNode node) => Get(node);
}
