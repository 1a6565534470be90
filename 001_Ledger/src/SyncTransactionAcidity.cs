/*
 * Call proxy; reads the acidity of a sync transaction.
 */
using BelteRia.Reference;

namespace Ledger;

internal static partial class SyncTransactionAcidity
{
    internal static Acidity Call(ISyncTransaction transaction) => transaction.Acidity;
}
