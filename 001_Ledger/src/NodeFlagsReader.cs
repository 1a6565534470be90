/*
 * Call proxy; whether a document node's class is partial.
 */
namespace Ledger;

internal static partial class NodeFlagsReader
{
    internal static bool Invoke(IDocumentNode node) => node.Partial;
}
