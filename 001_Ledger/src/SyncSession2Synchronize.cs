/*
 * Call proxy; synchronizes a sync session from a sync key.
 */
namespace Ledger;

internal static partial class SyncSession2Synchronize
{
    internal static ISyncSession2 Apply(ISyncSession2 session, long syncKey) => session.Synchronize(syncKey);
}
