/*
 * The writer host's public side (IWriterHost). The request steps dispatch to the private
 * steps of ApiPipeline.cs/.2/.3: a host with no peer ledger (Client unset) serves a request itself
 * through the local step, whose forwarded overload ignores the flag; a host with a Client forwards
 * it through the remote step, whose forwarded overload refuses a request that was already
 * forwarded. Push and Pull go to the transact depositor. The appliances (the planners the host
 * writes into) are kept in a list that the schema cache is built over; writers are RevisionWriters
 * on a stage of one appliance and all of them.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using BelteRia.Acid.Interfaces;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

public sealed partial class ApiPipeline
{
    private readonly List<IQueryPlanner> appliances = new List<IQueryPlanner>();

    private readonly List<IDependencyNode> writers = new List<IDependencyNode>();

    private readonly TrackedIndex status = new TrackedIndex();

    private SchemaCache? schemaCache;

    private bool Local => Client == null;

    public IRelayService SchemaCache => schemaCache ??= new SchemaCache(appliances);

    public IArchiveService? TransactDepositor { get; set; }

    public IArchiveService IncidentDepositor { set => incidentDepositor = value; }

    public long Writers() => writers.Count;

    public IDependencyNode CreateDiscoWriter(ShortId applianceId, CultureInfo culture, ArityKind mounting, bool sensitiveMeta = false, bool sensitiveContent = false, IResourceSource? data = null)
    {
        var appliance = new SearchIndex(applianceId, culture, sensitiveMeta, sensitiveContent);
        appliances.Add(appliance);
        schemaCache?.Reset(appliance);
        return CreateWriter(new ApplianceStage(this, appliance), data);
    }

    public IDependencyNode CreateWriter(IDeployable stage, IResourceSource? data = null) => new RevisionWriter(stage, data);

    public IDependencyNode CreateAppendWriter(long applianceKey) => CreateWriter(new ApplianceStage(this, Find(applianceKey)));

    public ITrackedSet GetStatus() => status;

    public ITransactionRecord GetLatestRevision(ShortId programId) => Filter.GetOrAddRevision(programId);

    public ITransactionRecord Revision(ShortId revisionId, Acidity acidity, System.DateTime effective, long transactionKey)
        => new Revision(IdFormatter.Format(revisionId), acidity, effective, transactionKey);

    public IContinuum BeginContinuum(ShortId programId, Acidity acidity) => new ContinuumRevision(IdFormatter.Format(programId), acidity);

    public void Allocate(IDependencyNode writer) => writers.Add(writer);

    public void CacheContracts(ShortId applianceId) => ((SchemaCache)SchemaCache).Reset(applianceId);

    public IContractBinding FindContract(ShortId contractId)
        => new ContractBundle(IdFormatter.Format(contractId), SchemaCache.Resolve(contractId).Contracts, default);

    public IQueryPlanner Find(long applianceKey)
        => appliances.First(a => a.GetIdentity().Key == applianceKey);

    public IEnumerable<IQueryPlanner> EnumerateAppliances() => appliances;

    public IContinuum StartApi(IBeginApi beginApi, CancellationToken cancellation)
        => Local ? BeginLocal(beginApi, cancellation) : BeginRemote(beginApi, cancellation);

    public IContinuum StartApi(IBeginApi beginApi, bool forwarded, CancellationToken cancellation)
        => Local ? BeginLocal(beginApi, forwarded, cancellation) : BeginRemote(beginApi, forwarded, cancellation);

    public IContinuum ConnectApi(ITransitionHolder transitionApi, CancellationToken cancellation)
        => Local ? AcquireContinuum(transitionApi, cancellation) : FindContinuum(transitionApi, cancellation);

    public IContinuum ConnectApi(ITransitionHolder transitionApi, bool forwarded, CancellationToken cancellation)
        => Local ? AcquireContinuum(transitionApi, forwarded, cancellation) : FindContinuum(transitionApi, forwarded, cancellation);

    public ITransactionRecord BeginTrack(IRevisionRef trackedApi, CancellationToken cancellation)
        => Local ? GetOrLoadEntry(trackedApi, cancellation) : FetchEntry(trackedApi, cancellation);

    public ITransactionRecord BeginTrack(IRevisionRef trackedApi, bool forwarded, CancellationToken cancellation)
        => Local ? GetOrLoadEntry(trackedApi, forwarded, cancellation) : FetchEntry(trackedApi, forwarded, cancellation);

    public ITransactionDefinition AttachContinuumApi(IContinuumApi continuumApi, CancellationToken cancellation)
        => Local ? LoadApiContinuum(continuumApi, cancellation) : FetchApiContinuum(continuumApi, cancellation);

    public ITransactionDefinition AttachContinuumApi(IContinuumApi continuumApi, bool forwarded, CancellationToken cancellation)
        => Local ? LoadApiContinuum(continuumApi, forwarded, cancellation) : FetchApiContinuum(continuumApi, forwarded, cancellation);

    public IContinuum ResumeApi(ITransitionHolder transitionApi, CancellationToken cancellation)
        => Local ? GetContinuum(transitionApi, cancellation) : TryFetchContinuum(transitionApi, cancellation);

    public IContinuum ResumeApi(ITransitionHolder transitionApi, bool forwarded, CancellationToken cancellation)
        => Local ? GetContinuum(transitionApi, forwarded, cancellation) : TryFetchContinuum(transitionApi, forwarded, cancellation);

    public IContinuum SuspendApi(ITransitionHolder transitionApi, CancellationToken cancellation)
        => Local ? SuspendLocal(transitionApi, cancellation) : SuspendRemote(transitionApi, cancellation);

    public IContinuum SuspendApi(ITransitionHolder transitionApi, bool forwarded, CancellationToken cancellation)
        => Local ? SuspendLocal(transitionApi, forwarded, cancellation) : SuspendRemote(transitionApi, forwarded, cancellation);

    public ISyncKeyed SyncApi(long syncKey, long programKey) => new SyncRecord(syncKey, programKey);

    public ISyncSession2 Synchronize(ISyncKeyed syncApi, CancellationToken cancellation)
        => Local ? ReadItemAsync(syncApi, cancellation) : ResolveItemAsync(syncApi, cancellation);

    public ISyncSession2 Synchronize(ISyncKeyed syncApi, bool forwarded, CancellationToken cancellation)
        => Local ? ReadItemAsync(syncApi, forwarded, cancellation) : ResolveItemAsync(syncApi, forwarded, cancellation);

    public IContractBinding Contract(IContractBinding contractApi, CancellationToken cancellation)
        => Local ? WrapIdentityAsync(contractApi, cancellation) : FindIdentityAsync(contractApi, cancellation);

    /// <summary>
    /// Of the contract steps only the local one has a forwarded overload; a host with a Client
    /// forwards a contract whatever the flag.
    /// </summary>
    public IContractBinding Contract(IContractBinding contractApi, bool forwarded, CancellationToken cancellation)
        => Local ? WrapIdentityAsync(contractApi, forwarded, cancellation) : FindIdentityAsync(contractApi, cancellation);

    public IProgramKeyed Push(IProgramKeyed pushApi, CancellationToken cancellation) => Depositor.Push(pushApi, cancellation);

    public IProgramKeyed Push(IProgramKeyed pushApi, bool forwarded, CancellationToken cancellation) => Depositor.Push(pushApi, forwarded, cancellation);

    public IKeyedRecord Pull(IKeyedRecord pullApi, CancellationToken cancellation) => Depositor.Pull(pullApi, cancellation);

    public IKeyedRecord Pull(IKeyedRecord pullApi, bool forwarded, CancellationToken cancellation) => Depositor.Pull(pullApi, forwarded, cancellation);

    private IArchiveService Depositor => TransactDepositor ?? throw new IncidentException(IdentityFactory.Create("B24CPOE9"));

    /// <summary>
    /// The stage a writer of the host writes into: one appliance, with all the host's appliances
    /// to look structures up in.
    /// </summary>
    private sealed class ApplianceStage(ApiPipeline host, IQueryPlanner appliance) : IDeployable
    {
        public IQueryPlanner Planner() => appliance;

        public IEnumerable<IQueryPlanner> Planners() => host.appliances;
    }
}
