/*
 * Call proxy; reads the latency (interval) of a sync session.
 */
namespace Ledger;

internal static partial class SyncSessionLatency
{
    internal static long Call(ISyncSession session) => session.Latency;
}
