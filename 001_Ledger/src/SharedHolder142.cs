/*
 * Call proxy; reads the sync key of a pulled sync batch.
 */
namespace Ledger;

internal static partial class SharedHolder142
{
    internal static long Call(ISyncSession2 batch) => batch.SyncKey;
}
