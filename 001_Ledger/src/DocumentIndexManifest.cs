/*
 * Call proxy; the manifest of a document index: each "Frame.Field" key with the references that reach it (GraphLoader).
 */
namespace Ledger;

internal static partial class DocumentIndexManifest
{
    internal static System.Collections.Generic.IDictionary<string, System.Collections.Generic.ICollection<IReferenceInfo>> Invoke(IDocumentIndex index) => index.Manifest;
}
