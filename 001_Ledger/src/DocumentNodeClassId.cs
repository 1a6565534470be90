/*
 * Call proxy; reads the class id of a document node.
 */
namespace Ledger;

internal static partial class DocumentNodeClassId
{
    internal static string Get(IDocumentNode frame) => frame.ClassId;

    internal static string Invoke(IDocumentNode frame) => Get(frame);
}
