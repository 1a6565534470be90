/*
 * What SuspendLocal hands its job: the host and the transition holder. ApplyTimeLimit
 * publishes the holder's transition progress with no time limit, so its job is queued on the
 * dispatcher before SuspendLocal synchronizes the holder.
 */
using BelteRia.Reference;

namespace Ledger;

public sealed partial class ApiPipeline
{
    private sealed class ExecuteState
    {
        public ApiPipeline owner = null!;
        public ITransitionHolder transitionApi = null!;

        public void ApplyTimeLimit() => owner.PublishProgress(TransitionHolderTransition.Invoke(transitionApi).Continuum, new TimeLimitRule(0, Limitation.None));
    }
}
