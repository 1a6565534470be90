/*
 * What Synchronize2 hands its worker thread, and how it records a failed job. CreateContinuum
 * runs the job runner's queued job of the holder's transition on the host's program index.
 * RunTransition stores the trigger message of an incident, encoded with the host's codec, as the
 * one entrant of a content that the incident depositor zips under the job's id and the scope's
 * transaction key, and pushes it.
 */
using System.Threading;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

public sealed partial class ApiPipeline
{
    private sealed class SyncState
    {
        public IJobRunner factory = null!;
        public ApiPipeline owner = null!;
        public ITransitionHolder transitionApi = null!;
        public CancellationToken cancellation;

        public ITransactionScope CreateContinuum() => factory.Execute(owner.Root, TransitionHolderTransition.Invoke(transitionApi), cancellation)!;
    }

    private void RunTransition(ITransactionScope scope, ShortId id, ITriggerMessage trigger, IArchiveService depositor, CancellationToken cancellation)
    {
        byte[] entrant = Loader!.Serialize<PcrEvent>(trigger as PcrEvent ?? new PcrEvent(trigger.TriggerId, trigger.Messages), Compress.Gz);
        var entries = new IEntrantRecord[] { new ExtensionEntry(id.Key, entrant, 0, Extension.Content) };
        depositor.Push(depositor.Zip(depositor.ProgramKey, id.Key, scope.Transaction.Revision.Counter, entries), cancellation);
    }
}
