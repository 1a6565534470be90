/*
 * Call proxy; reads the revision key of a sync transaction.
 */
namespace Ledger;

internal static partial class SyncTransactionRevisionKey
{
    internal static long Call(ISyncTransaction transaction) => transaction.RevisionKey;
}
