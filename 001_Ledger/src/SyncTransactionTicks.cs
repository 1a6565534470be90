/*
 * Call proxy; reads the ticks of a sync transaction.
 */
namespace Ledger;

internal static partial class SyncTransactionTicks
{
    internal static long Call(ISyncTransaction transaction) => transaction.Ticks;
}
