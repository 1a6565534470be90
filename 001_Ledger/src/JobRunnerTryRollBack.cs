/*
 * Call proxy; rolls back the job of a transition on a job runner; true when it was rolled back.
 */
namespace Ledger;

internal static partial class JobRunnerTryRollBack
{
    internal static bool Apply(IJobRunner runner, ITransitionState transition) => runner.TryRollBack(transition);
}
