/*
 * Call proxy; reads the transaction key of a sync transaction.
 */
namespace Ledger;

internal static partial class SyncTransactionTransactionKey
{
    internal static long Call(ISyncTransaction transaction) => transaction.TransactionKey;
}
