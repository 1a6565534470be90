/*
 * Call proxy; reads the proximity of a feed.
 */
namespace Ledger;

internal static partial class ResultBuffer
{
    internal static PriorityLevel Invoke(Feed feed) => feed.Proximity;
}
