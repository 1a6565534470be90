/*
 * Call proxy; sets the sync key of a sync session.
 */
namespace Ledger;

internal static partial class InstanceHolder80
{
    internal static void Call(ISyncSession session, long syncKey) => session.SyncKey = syncKey;
}
