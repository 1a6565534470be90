/*
 * Call proxy; unlocks a sync session.
 */
namespace Ledger;

internal static partial class SyncSessionUnlock
{
    internal static void Call(ISyncSession session) => session.Unlock();
}
