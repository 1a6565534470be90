/*
 * The members of a transaction scope that the job scheduler and the pipeline use
 * (TransactionJob holds them): its state, its transaction, running one transition, releasing it.
 */
namespace Ledger;

public partial interface ITransactionScope
{
    BelteRia.Reference.Acidity Acidity { get; set; }

    ITransactionDefinition Transaction { get; }

    void Transition(IProgramStore concurrency, ITransitionState transition, long transactionKey, System.Threading.CancellationToken cancellation);

    void Release();
}
