/*
 * Call proxy; reads the cost limit of a latency.
 */
namespace Ledger;

internal static partial class LatencyLimit
{
    internal static int Get(ILatency latency) => latency.Limit;
}
