/*
 * Call proxy; reads the transactions of a pulled sync batch.
 */
using System.Collections.Generic;

namespace Ledger;

internal static partial class SyncSession2SyncTransactions
{
    internal static IEnumerable<ISyncTransaction> Call(ISyncSession2 batch) => batch.SyncTransactions;
}
