/*
 * Call proxy; queues a transaction job on a job runner.
 */
namespace Ledger;

internal static partial class JobRunnerBegin
{
    internal static void Invoke(IJobRunner runner, ITransactionScope job) => runner.Begin(job);
}
