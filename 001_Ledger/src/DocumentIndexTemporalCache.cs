/*
 * Call proxy; the program entry (temporal cache) a document index was built from (GraphLoader).
 */
namespace Ledger;

internal static partial class DocumentIndexTemporalCache
{
    internal static IProgramEntry Invoke(IDocumentIndex index) => index.TemporalCache;
}
