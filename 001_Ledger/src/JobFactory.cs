/*
 * Call proxy; starts a job on the task pool.
 */
namespace Ledger;

internal static partial class JobFactory
{
    internal static System.Threading.Tasks.Task StartNew(System.Action job, System.Threading.CancellationToken cancellation) => System.Threading.Tasks.Task.Factory.StartNew(job, cancellation);
}
