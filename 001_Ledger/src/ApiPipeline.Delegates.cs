/*
 * Declares the signatures of the pipeline's request steps. Each step takes an API object and a
 * cancellation token and returns the API object for the next step, so steps can be chained.
 * Variants that take a forwarded flag sit beside variants that do not.
 */
using System.Threading;
using BelteRia.Acid.Interfaces;

namespace Ledger;

public sealed partial class ApiPipeline
{
    /// <summary>
    ///     Pull.
    /// </summary>
    private delegate IKeyedRecord ChunkWriter(IKeyedRecord pullApi, CancellationToken cancellationToken);

    /// <summary>
    ///     Push.
    /// </summary>
    private delegate IProgramKeyed FooterReader(IProgramKeyed pushApi, bool forwarded, CancellationToken cancellationToken);

    /// <summary>
    ///     Contract.
    /// </summary>
    private delegate IContractBinding ContractStep(IContractBinding contractApi, bool forwarded, CancellationToken cancellation);

    /// <summary>
    /// Takes the same parameters as BodyReader but is a distinct delegate type. C# will not assign
    /// one to the other without wrapping, so a method must be bound to the type it is declared for.
    /// </summary>
    private delegate IContinuum PageReader(ITransitionHolder transitionApi, bool forwarded, CancellationToken cancellation);

    /// <summary>
    ///     Push.
    /// </summary>
    private delegate IProgramKeyed FooterWriter(IProgramKeyed pushApi, CancellationToken cancellationToken);

    /// <summary>
    /// Starts from an IBeginApi and yields an IContinuum, the same result type that the transition
    /// steps return.
    /// </summary>
    private delegate IContinuum BeginStep(IBeginApi beginApi, CancellationToken cancellation);

    /// <summary>
    ///     Tracked.
    /// </summary>
    private delegate ITransactionRecord TrackedStep(IRevisionRef trackedApi, CancellationToken cancellation);

    private delegate IContinuum BodyWriter(ITransitionHolder transitionApi, CancellationToken cancellation);

    private delegate IContinuum BodyReader(ITransitionHolder transitionApi, bool forwarded, CancellationToken cancellation);

    /// <summary>
    ///     Tracked.
    /// </summary>
    private delegate ITransactionRecord ForwardedTrackedStep(IRevisionRef trackedApi, bool forwarded, CancellationToken cancellation);

    private delegate IContinuum ForwardedBeginStep(IBeginApi beginApi, bool forwarded, CancellationToken cancellation);

    /// <summary>
    ///     Continuum.
    /// </summary>
    private delegate ITransactionDefinition ChecksumReader(IContinuumApi continuumApi, bool forwarded, CancellationToken cancellation);

    /// <summary>
    ///     Sync.
    /// </summary>
    private delegate ISyncSession2 RecordReader(ISyncKeyed syncApi, bool forwarded, CancellationToken cancellation);

    /// <summary>
    /// Has the same signature as BodyWriter, but the two remain separate types and need an explicit
    /// wrapper to convert between them.
    /// </summary>
    private delegate IContinuum PageWriter(ITransitionHolder transitionApi, CancellationToken cancellation);
}
