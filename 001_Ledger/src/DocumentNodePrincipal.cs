/*
 * Call proxy; the principal (class) name of a document node.
 */
namespace Ledger;

internal static partial class DocumentNodePrincipal
{
    internal static string Invoke(IDocumentNode node) => node.Principal;
}
