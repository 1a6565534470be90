/*
 * Call proxy; reads the sync key of a pulled sync batch.
 */
namespace Ledger;

internal static partial class SyncSession2SyncKey
{
    internal static long Call(ISyncSession2 batch) => batch.SyncKey;
}
