/*
 * The members of the job runner (JobScheduler) that the writer host calls through IJobRunner:
 * queue a transaction job, run the queued job of a transition, roll a transition's job back.
 */
namespace Ledger;

public partial interface IJobRunner
{
    void Begin(ITransactionScope job);

    ITransactionScope? Execute(IProgramStore store, ITransitionState transition, System.Threading.CancellationToken cancellationToken);

    bool TryRollBack(ITransitionState transition);
}
