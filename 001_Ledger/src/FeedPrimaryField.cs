/*
 * Call proxy; the primary (root) field of a feed, whose records the no-filter read restricts to a range (GraphLoader).
 */
namespace Ledger;

internal static partial class FeedPrimaryField
{
    internal static IContractNode Invoke(IExtractorNode feed) => feed.Primary!;
}
