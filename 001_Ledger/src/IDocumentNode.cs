/*
 * A node of a document: a class and its field descriptors, with the namespace, principal
 * name, transaction and partial flag that ProgramMetadata holds.
 */
namespace Ledger;

public partial interface IDocumentNode
{
    string ClassId { get; }

    System.Collections.Generic.ICollection<IFieldDescriptor> Attributes { get; }

    string NamespaceName { get; }

    string Principal { get; }

    string TransactionId { get; }

    bool Partial { get; }
}
