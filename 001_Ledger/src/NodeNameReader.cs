/*
 * Call proxy; the namespace of a document node.
 */
namespace Ledger;

internal static partial class NodeNameReader
{
    internal static string Invoke(IDocumentNode node) => node.NamespaceName;
}
