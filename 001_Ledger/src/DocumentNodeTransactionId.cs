/*
 * Call proxy; the transaction id of a document node, as text.
 */
namespace Ledger;

internal static partial class DocumentNodeTransactionId
{
    internal static string Invoke(IDocumentNode node) => node.TransactionId;
}
