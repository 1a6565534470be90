/*
 * Call proxy; no root node yet: CollectMatches starts its walk without one (GraphLoader).
 */
#nullable enable
namespace Ledger;

internal static partial class NoRootNode
{
    internal static readonly IExtractorNode? Default = null;
}
