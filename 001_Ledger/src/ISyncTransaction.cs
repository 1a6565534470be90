/*
 * A transaction that a sync session gathers.
 */
namespace Ledger;

public partial interface ISyncTransaction
{
    long RevisionKey { get; }

    BelteRia.Reference.Acidity Acidity { get; }

    long Ticks { get; }

    long TransactionKey { get; }

    void Add(ITransitionCheckpoint syncDeposit);
}
