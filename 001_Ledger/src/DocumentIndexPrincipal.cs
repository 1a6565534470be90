/*
 * Call proxy; reads the principal element of a document index.
 */
namespace Ledger;

internal static partial class DocumentIndexPrincipal
{
    internal static IElement Get(IDocumentIndex index) => index.Principal;

    internal static IElement Invoke(IDocumentIndex index) => index.Principal;
}
