/*
 * Call proxy; reads the proximity of a feed.
 */
namespace Ledger;

internal static partial class FeedProximity
{
    internal static PriorityLevel Invoke(Feed feed) => feed.Proximity;
}
