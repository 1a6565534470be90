/*
 * Call proxy; reads the field descriptors of a document node.
 */
namespace Ledger;

internal static partial class DocumentNodeAttributes
{
    internal static System.Collections.Generic.ICollection<IFieldDescriptor> Get(IDocumentNode frame) => frame.Attributes;

    internal static System.Collections.Generic.ICollection<IFieldDescriptor> Invoke(IDocumentNode frame) => Get(frame);
}
