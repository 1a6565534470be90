/*
 * Call proxy; reads the sync key of a sync request.
 */
namespace Ledger;

internal static partial class SyncKeyedSyncKey
{
    internal static long Apply(ISyncKeyed request) => request.SyncKey;
}
