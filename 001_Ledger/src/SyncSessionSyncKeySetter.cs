/*
 * Call proxy; sets the sync key of a sync session.
 */
namespace Ledger;

internal static partial class SyncSessionSyncKeySetter
{
    internal static void Call(ISyncSession session, long syncKey) => session.SyncKey = syncKey;
}
