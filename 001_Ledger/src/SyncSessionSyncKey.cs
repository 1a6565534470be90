/*
 * Call proxy; reads the sync key of a sync session.
 */
namespace Ledger;

internal static partial class SyncSessionSyncKey
{
    internal static long Call(ISyncSession session) => session.SyncKey;
}
