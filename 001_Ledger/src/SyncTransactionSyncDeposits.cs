/*
 * Call proxy; reads the checkpoints of a sync transaction.
 */
using System.Collections.Generic;

namespace Ledger;

internal static partial class SyncTransactionSyncDeposits
{
    internal static IEnumerable<ITransitionCheckpoint> Call(ISyncTransaction transaction) => transaction.SyncDeposits;
}
