/*
 * Call proxy; locks a sync session.
 */
namespace Ledger;

internal static partial class SyncSessionLock
{
    internal static void Call(ISyncSession session) => session.Lock();
}
