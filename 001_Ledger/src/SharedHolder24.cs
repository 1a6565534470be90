/*
 * Call proxy; reads the graph node a principal cache holds.
 */
#nullable enable
namespace Ledger;

internal static partial class SharedHolder24
{
    internal static IGraphNode Get(IDocumentIndex index) => index.ElementCache;
}
