/*
 * Call proxy; queues a transaction job on a job scheduler.
 */
namespace Ledger;

internal static partial class JobSchedulerBegin
{
    internal static void Invoke(JobScheduler scheduler, ITransactionScope job) => scheduler.Begin(job);
}
