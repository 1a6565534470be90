/*
 * Call proxy; the primary (root) field of a feed, null until one is set (GraphLoader).
 */
#nullable enable
namespace Ledger;

internal static partial class FeedPrimary
{
    internal static IContractNode? Invoke(IExtractorNode feed) => feed.Primary;
}
