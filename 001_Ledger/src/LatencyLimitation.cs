/*
 * Call proxy; reads the limitation tier of a latency.
 */
namespace Ledger;

internal static partial class LatencyLimitation
{
    internal static BelteRia.Reference.Limitation Get(ILatency latency) => latency.Limitation;
}
