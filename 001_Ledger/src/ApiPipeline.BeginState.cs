/*
 * What BeginLocal hands its task: the host, the request, the token and the transition begun.
 * StartTask publishes the transition's progress under the request's time limit, so its job is
 * queued on the dispatcher for the steps that synchronize it.
 */
using System.Threading;
using BelteRia.Acid.Interfaces;

namespace Ledger;

public sealed partial class ApiPipeline
{
    private sealed class BeginState
    {
        public ApiPipeline owner = null!;
        public IBeginApi beginApi = null!;
        public CancellationToken cancellation;
        public IContinuum transition = null!;

        public void StartTask() => owner.PublishProgress(transition, beginApi.TimeLimit);
    }
}
