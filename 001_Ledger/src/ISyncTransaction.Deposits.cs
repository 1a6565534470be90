/*
 * The checkpoints a sync transaction gathers (through Add), which the router pulls (SyncTransaction holds them).
 */
using System.Collections.Generic;

namespace Ledger;

public partial interface ISyncTransaction
{
    List<ITransitionCheckpoint> SyncDeposits { get; set; }
}
