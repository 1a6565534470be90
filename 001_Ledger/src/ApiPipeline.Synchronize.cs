/*
 * Runs a synchronization job on a worker thread, judges how it ended, records failures and
 * cancellations as incidents through the incident depositor, then packs the scope's transaction
 * and grouped instructions into extension entries that are registered as a program record before a
 * revision is returned. Synchronize2 bundles its inputs into a SyncState whose CreateContinuum
 * produces the transaction scope, and every later step reads that scope through the same accessor
 * chain. The other methods fetch sync items and contract bindings through Client, or wrap a
 * binding, and throw an IncidentException when an identifier does not parse or a fetch returns
 * null.
 */
using BelteRia.Identity;

namespace Ledger;

public sealed partial class ApiPipeline : IWriterHost
{
    /// <summary>
    /// Requires the transition holder's name to parse as a ShortId; that id tags every incident and
    /// every revision this method returns.
    /// </summary>
    private BelteRia.Acid.Interfaces.IContinuum Synchronize2( IJobRunner a, ITransitionHolder b, System.Threading.CancellationToken e )
    {
        // The state object carries the inputs to the worker thread, so all four fields must be set
        // before Task.Run starts CreateContinuum.
        var state = new SyncState();
        state.factory = a;
        state.owner = this;
        state.transitionApi = b;
        state.cancellation = e;

        // The identifier is parsed before any work starts, so a bad name fails without running the
        // job.
        if (!ShortId.TryParse(NameExtractor.Apply(TransitionStateContinuum.Apply(TransitionHolderTransition.Apply(state.transitionApi))), out ShortId id))
            throw new IncidentException(IdentityFactory.From("W4F03NM8"), System.Array.Empty<string>());

        // The same token goes to Task.Run and to Wait; if it is already cancelled, the job may
        // never start.
        System.Threading.Tasks.Task<ITransactionScope> task = System.Threading.Tasks.Task.Run<ITransactionScope>(state.CreateContinuum, state.cancellation);
        try
        {
            // Exceptions from Wait, including OperationCanceledException when the token fires, are
            // swallowed here so that the outcome is judged from the task's status below.
            task.Wait(state.cancellation);
        }
        catch {}

        // A null scope means the job produced nothing, so a revision is returned at once, with its
        // acidity chosen by JobRunnerTryRollBack from the factory and the transition task.
        ITransactionScope scope = task.Result;
        if (scope == null)
        {
            return new ContinuumRevision(
                IdFormatter.From(id),
                (BelteRia.Reference.Acidity)(JobRunnerTryRollBack.Apply(state.factory, TransitionHolderTransition.Apply(state.transitionApi))
                    ? EmbeddedData.ReadInt32(17424)
                    : EmbeddedData.ReadInt32(17420)),
                EmbeddedData.ReadInt32(17428),
                "IDENTITY");
        }

        // Faulted and Canceled outcomes are recorded as incidents and the scope is marked with a
        // fixed acidity before packing continues; RanToCompletion falls straight through; any
        // other status throws.
        switch (task.Status)
        {
            case System.Threading.Tasks.TaskStatus.Faulted:
                var fail_faulted = IdentityFactory.From("F6FDS867");
                // Each incident carries a string array sized from embedded data, with one slot
                // holding the status text.
                var permissionsx = new string[EmbeddedData.ReadInt32(17432)];
                permissionsx[EmbeddedData.ReadInt32(17436)] = $"{task.Status}";
                var detailx = new IncidentException(fail_faulted, id, task.Exception, permissionsx);
                var triggerx = IncidentServiceTrigger.Apply(this.Incidents, detailx);
                var depositorx = this.incidentDepositor;
                // An incident cannot be recorded without a depositor, so a missing depositor is
                // itself raised as an incident.
                if (depositorx == null)
                    throw new IncidentException(IdentityFactory.From("D2PFVRFX"), System.Array.Empty<string>());
                // RunTransition records the incident against the scope under the job's id and
                // token.
                this.RunTransition(scope, id, triggerx, depositorx, state.cancellation);
                TransactionScopeAciditySetter.Apply(scope, (BelteRia.Reference.Acidity)EmbeddedData.ReadInt32(17440));
                break;
            case System.Threading.Tasks.TaskStatus.Canceled:
                var fail_Canceled = IdentityFactory.From("SOYRY0ZF");
                var permissions2x = new string[EmbeddedData.ReadInt32(17444)];
                // Cancellation stores literal text and attaches no inner exception, since a
                // cancelled task carries none.
                permissions2x[EmbeddedData.ReadInt32(17448)] = "Cancelled";
                var detail2 = new IncidentException(fail_Canceled, id, permissions2x);
                var trigger2 = IncidentServiceTrigger.Apply(this.Incidents, detail2);
                var depositor2 = this.incidentDepositor;
                if (depositor2 == null)
                    throw new IncidentException(IdentityFactory.From("CZFLUZ3X"), System.Array.Empty<string>());
                this.RunTransition(scope, id, trigger2, depositor2, state.cancellation);
                TransactionScopeAciditySetter.Apply(scope, (BelteRia.Reference.Acidity)EmbeddedData.ReadInt32(17452));
                break;
            case System.Threading.Tasks.TaskStatus.RanToCompletion:
                break;
            case System.Threading.Tasks.TaskStatus.Created:
            case System.Threading.Tasks.TaskStatus.WaitingToRun:
            case System.Threading.Tasks.TaskStatus.Running:
            case System.Threading.Tasks.TaskStatus.WaitingForChildrenToComplete:
            // This is reached when Wait returned through the swallowed cancellation while the task
            // was still unfinished; the status is reported and the method stops.
            default:
                var fail_x = IdentityFactory.From("S4GK5LA8");
                var permissions3x = new string[EmbeddedData.ReadInt32(17456)];
                permissions3x[EmbeddedData.ReadInt32(17460)] = $"{task.Status}";
                throw new IncidentException(fail_x, id, permissions3x);
        }

        // The scope state is compared with two embedded codes: the first ends the call early with
        // a fixed revision, and the second triggers collection of errors.
        if ((int)TransactionScopeAcidity.Apply(scope) == EmbeddedData.ReadInt32(17464))
        {
            return new ContinuumRevision(IdFormatter.From(id), (BelteRia.Reference.Acidity)EmbeddedData.ReadInt32(17468), EmbeddedData.ReadInt32(17472), "IDENTITY");
        }

        if ((int)TransactionScopeAcidity.Apply(scope) == EmbeddedData.ReadInt32(17476))
        {
            // Errors from each transition and from the scope as a whole are gathered, skipping
            // nulls, so that one incident reports every failure together.
            var exceptions = new System.Collections.ObjectModel.Collection<IncidentException>();
            foreach (var transition in TransactionDefinitionTransitions.Apply(TransactionScopeTransaction.Apply(scope)))
            {
                var exception = TransitionBlockIncident.Apply(TransitionErrors.Extract(transition));
                if (exception != null)
                    exceptions.Add(exception);
            }

            var task_exception = TransactionIncident.Apply(DefinitionTransaction.Extract(TransactionScopeTransaction.Apply(scope)));
            if (task_exception != null)
                exceptions.Add(task_exception);
            // Failures while recording this aggregate incident, including a missing depositor, are
            // swallowed, so the scope is still marked and packed below.
            try
            {
                var fail = IdentityFactory.From("GR4V01D4");
                var aggregate = new System.AggregateException(exceptions);
                var permissions4 = new string[EmbeddedData.ReadInt32(17480)];
                permissions4[EmbeddedData.ReadInt32(17484)] = $"{task.Status}";
                var detail4 = new IncidentException(fail, id, aggregate, permissions4);
                var wrap2 = IncidentServiceTrigger.Apply(this.Incidents, detail4);
                // The wrapped incident is attached to the scope before it is deposited.
                TransactionDefinitionIncidentIdSetter.Apply(TransactionScopeTransaction.Apply(scope), TriggerMessageTriggerId.Apply(wrap2));

                var depositor4 = this.incidentDepositor;
                if (depositor4 == null)
                    throw new IncidentException(IdentityFactory.From("DZMHKSAV"), System.Array.Empty<string>());
                this.RunTransition(scope, id, wrap2, depositor4, state.cancellation);
            }
            catch {}
            TransactionScopeAciditySetter.Apply(scope, (BelteRia.Reference.Acidity)EmbeddedData.ReadInt32(17488));
        }

        // From here on, the scope is serialized whether it completed or was marked after a
        // failure: first the transaction, then its transitions grouped by key.
        Transaction transaction = SerializableTransaction.Resolve(TransactionScopeTransaction.Apply(scope));
        var groups = TransitionFragmentGroups.Resolve(TransactionDefinitionTransitions.Apply(TransactionScopeTransaction.Apply(scope)), EmbeddedData.ReadInt32(17492));
        // One shared empty array fills the two trailing parts of every merge.
        byte[] empty = System.Array.Empty<byte>();
        if (Loader == null)
            throw new IncidentException(IdentityFactory.From("BK4PS30I"), System.Array.Empty<string>());

        // The transaction entry is added first under a fixed key, so instruction entries always
        // follow it.
        var entries = new System.Collections.ObjectModel.Collection<IEntrantRecord>
        {
            new ExtensionEntry(
                EmbeddedData.ReadInt64(17496),
                ChunkMerger.Merge(Loader.Serialize<Transaction>(transaction, (BelteRia.Reference.Compress)EmbeddedData.ReadInt32(17504)), empty, empty),
                (short)EmbeddedData.ReadInt32(17508),
                (BelteRia.Reference.Extension)EmbeddedData.ReadInt32(17512),
                EmbeddedData.ReadInt32(17516),
                "IDENTITY")
        };

        foreach (var (key, elements) in groups)
        {
            // A group whose size equals the embedded count is written as a single entry from one
            // element, and the break then leaves the loop over groups, so no later group is
            // written.
            if (elements.Count == EmbeddedData.ReadInt32(17520))
            {
                entries.Add(new ExtensionEntry(
                    key,
                    ChunkMerger.Merge(Loader.Serialize<InstructionBlock>(InstructionExtractor.Extract(elements[EmbeddedData.ReadInt32(17524)]), (BelteRia.Reference.Compress)EmbeddedData.ReadInt32(17528)), empty, empty),
                    (short)EmbeddedData.ReadInt32(17532),
                    (BelteRia.Reference.Extension)EmbeddedData.ReadInt32(17536),
                    EmbeddedData.ReadInt32(17540),
                    "IDENTITY"));
                break;
            }

            // Otherwise each element gets its own entry; the index is incremented before each use,
            // so if the start were 0 and the step 1, three elements would get indexes 1, 2 and 3.
            short index = (short)EmbeddedData.ReadInt32(17544);
            foreach (var element in elements)
            {
                entries.Add(new ExtensionEntry(
                    key,
                    ChunkMerger.Merge(Loader.Serialize<InstructionBlock>(InstructionExtractor.Extract(element), (BelteRia.Reference.Compress)EmbeddedData.ReadInt32(17548)), empty, empty),
                    index = (short)(index + EmbeddedData.ReadInt32(17552)),
                    (BelteRia.Reference.Extension)EmbeddedData.ReadInt32(17556),
                    EmbeddedData.ReadInt32(17560),
                    "IDENTITY"));
            }
        }

        // Only the first item's marker is read, and a parse failure there throws; with no items,
        // id1_ stays ShortId.Max.
        ShortId id1_ = ShortId.Max;
        foreach (var item in TransactionDefinitionTransitions.Apply(TransactionScopeTransaction.Apply(scope)))
        {
            if (ShortId.TryParse(TransitionStateLinearId8.Apply(item), out id1_))
                break;
            else
                throw new IncidentException(IdentityFactory.From("PG9C73E9"), System.Array.Empty<string>());
        }

        // The program store must be non-null before the record is built; it is resolved again on
        // each use.
        if (ApiPipelineTransactDepositor.Resolve(this) == null)
            throw new IncidentException(IdentityFactory.From("B24CPOE9"), System.Array.Empty<string>());
        // The record is keyed by the job id and the first item's id and holds all entries;
        // ArchiveServicePush then processes it under the job's token, and ProgramRecord2 is built from
        // the returned record's fields.
        IProgramKeyed memory_id3x = ArchiveServiceZip.Apply(ApiPipelineTransactDepositor.Resolve(this), EmbeddedData.ReadInt64(17564), IdentityConverter.From(id), IdentityConverter.From(id1_), entries);
        memory_id3x = ArchiveServicePush.Apply(ApiPipelineTransactDepositor.Resolve(this), memory_id3x, state.cancellation);
        var result = new ProgramRecord2(
            ProgramKeyedProgramKey.Apply(memory_id3x),
            ZipKeyRevisionKey.Apply(KeyedContentZipKey.Apply(memory_id3x)),
            ZipKeyTransitionKey.Apply(KeyedContentZipKey.Apply(memory_id3x)),
            ZipKeyZip.Apply(KeyedContentZipKey.Apply(memory_id3x)),
            EmbeddedData.ReadInt32(17572),
            "IDENTITY");
        // The program record goes to Writer together with the scope, and the final revision
        // reports the scope's actual state rather than a fixed acidity.
        LedgerAdd.Apply(Writer, TransactionScopeTransaction.Apply(scope), result);
        var changed = RevisionRegistryRegister.Apply(Filter, TransactionDefinitionRevision.Apply(TransactionScopeTransaction.Apply(scope)));
        return new ContinuumRevision(IdFormatter.From(id), TransactionScopeAcidity.Apply(scope), EmbeddedData.ReadInt32(17576), "IDENTITY");
    }

    /// <summary>
    /// Reads through Writer using the sync key and an embedded flag; the token is not forwarded.
    /// </summary>
    private ISyncSession2 ReadItemAsync(ISyncKeyed a, System.Threading.CancellationToken b)
        => SyncSession2Synchronize.Apply(LedgerFind.Apply(Writer, SyncKeyReader.Apply(a), EmbeddedData.ReadInt32(17580) != 0), SyncKeyedSyncKey.Apply(a));
    
    /// <summary>
    /// The bool argument is ignored and the call delegates to the two-argument overload.
    /// </summary>
    private ISyncSession2 ReadItemAsync(ISyncKeyed a, bool b, System.Threading.CancellationToken e)
        => this.ReadItemAsync(a, e);

    private ISyncSession2 ResolveItemAsync(ISyncKeyed a, System.Threading.CancellationToken b)
    {
        // Forwards the sync key to Client with a fixed code, flag and compression; a null reply
        // becomes an incident instead of a null return.
        SyncProgram memory_id3 = ForwardingHelper.Forward<SyncRecord, SyncProgram>(Client, SyncKeyExtractor.Extract(a), EmbeddedData.ReadInt32(17584), EmbeddedData.ReadInt32(17588) != 0, null, null, (BelteRia.Reference.Compress)EmbeddedData.ReadInt32(17592), b);
        if (memory_id3 == null)
            throw new IncidentException(IdentityFactory.From("AD6U4XUW"), System.Array.Empty<string>());
        return memory_id3;
    }

    private ISyncSession2 ResolveItemAsync(ISyncKeyed a, bool b, System.Threading.CancellationToken e)
    {
        // Unlike the two-argument overload, this one rejects a true flag before contacting Client.
        if (b)
            throw new IncidentException(IdentityFactory.From("9ANHD68U"), System.Array.Empty<string>());

        SyncProgram memory_id3 = ForwardingHelper.Forward<SyncRecord, SyncProgram>(Client, SyncKeyExtractor.Extract(a), EmbeddedData.ReadInt32(17596), EmbeddedData.ReadInt32(17600) != 0, null, null, (BelteRia.Reference.Compress)EmbeddedData.ReadInt32(17604), e);
        if (memory_id3 == null)
            throw new IncidentException(IdentityFactory.From("E8704H81"), System.Array.Empty<string>());

        return memory_id3;
    }

    private IContractBinding WrapIdentityAsync(IContractBinding a, System.Threading.CancellationToken b)
    {
        // The binding's name must parse as a ShortId; the name is read again for the bundle, and
        // the parsed id is enlisted to produce the scale value.
        if (!ShortId.TryParse(ContractBindingProgramId.Apply(a), out ShortId id))
            throw new IncidentException(IdentityFactory.From("TRDEMNV7"), System.Array.Empty<string>());

        return new ContractBundle(ContractBindingProgramId.Apply(a), ProgramCatalog2Contracts.Apply(ApiPipelineSchemaCache.Resolve(this).Resolve(id)), ContractBindingTrack.Apply(a), EmbeddedData.ReadInt32(17608), "IDENTITY");
    }

    /// <summary>
    /// The flag is ignored and the call delegates to the two-argument overload.
    /// </summary>
    private IContractBinding WrapIdentityAsync(IContractBinding a, bool b, System.Threading.CancellationToken e)
        => this.WrapIdentityAsync(a, e);

    private IContractBinding FindIdentityAsync(IContractBinding a, System.Threading.CancellationToken b)
    {
        // Looks up the binding through Client the same way ResolveItemAsync looks up items, and
        // throws when nothing is returned.
        ContractBundle memory_id3 = ForwardingHelper.Forward<ContractBundle, ContractBundle>(Client, BindingExtractor.Extract(a), EmbeddedData.ReadInt32(17612), EmbeddedData.ReadInt32(17616) != 0, null, null, (BelteRia.Reference.Compress)EmbeddedData.ReadInt32(17620), b);
        if (memory_id3 == null)
            throw new IncidentException(IdentityFactory.From("9L652UTS"), System.Array.Empty<string>());
        return memory_id3;
    }
}
