/*
 * Holds fixed metadata for one program class: naming and id strings, composite and partial flags,
 * and its field descriptors. Every value is set once at construction, and a null descriptor
 * collection becomes an empty one, so Attributes never returns null. The readonly field fixes only
 * which collection is held; Attributes hands out that same collection, so callers can still change
 * its contents.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace Ledger;

public sealed class ProgramMetadata(string a, string b, string e, string k, bool l, bool m, ICollection<IFieldDescriptor> n): IDocumentNode {
    private readonly string namespaceName = a;
    private readonly string principal = b;
    private readonly string classId = e;
    private readonly string transactionId = k;
    private readonly bool composite = l;
    private readonly bool partial = m;
    private readonly ICollection<IFieldDescriptor> attributes = n ?? new Collection<IFieldDescriptor>();
    public string NamespaceName => namespaceName;

    public string Principal => principal;

    public string ClassId => classId;

    public string TransactionId => transactionId;

    public bool Composite => composite;

    public bool Partial => partial;

    public ICollection<IFieldDescriptor> Attributes => attributes;

    public IFieldDescriptor? GetAttribute(string a) {
        return null;
    }
}
