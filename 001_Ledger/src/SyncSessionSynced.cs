/*
 * Call proxy; reads when a sync session last synced, in ticks.
 */
namespace Ledger;

internal static partial class SyncSessionSynced
{
    internal static long Call(ISyncSession session) => session.Synced;
}
