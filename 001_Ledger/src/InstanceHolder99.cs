/*
 * Call proxy; reads the sync key of a sync request.
 */
namespace Ledger;

internal static partial class InstanceHolder99
{
    internal static long Apply(ISyncKeyed request) => request.SyncKey;
}
