/*
 * Gap: a node of a document: a class and its field descriptors.
 */
namespace Ledger;

public partial interface IDocumentNode
{
    string ClassId { get; }

    System.Collections.Generic.ICollection<IFieldDescriptor> Attributes { get; }
}
