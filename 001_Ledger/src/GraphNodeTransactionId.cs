/*
 * Call proxy; reads the transaction id of a graph node.
 */
#nullable enable
namespace Ledger;

internal static partial class GraphNodeTransactionId
{
    internal static global::BelteRia.Identity.ShortId Get(IGraphNode node) => node.TransactionId;
}
