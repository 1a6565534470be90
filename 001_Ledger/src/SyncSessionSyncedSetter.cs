/*
 * Call proxy; sets when a sync session last synced, in ticks.
 */
namespace Ledger;

internal static partial class SyncSessionSyncedSetter
{
    internal static void Call(ISyncSession session, long ticks) => session.Synced = ticks;
}
