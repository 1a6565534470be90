/*
 * Call proxy; reads the graph node an index caches.
 */
#nullable enable
namespace Ledger;

internal static partial class DocumentIndexElementCache
{
    internal static IGraphNode Get(IDocumentIndex index) => index.ElementCache;

    internal static IGraphNode Invoke(IDocumentIndex index) => index.ElementCache;
}
