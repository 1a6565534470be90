/*
 * Prime reads the first .txn entry as a base transaction, applies every .txf instruction block
 * against it, then rebuilds a transaction with one block per entry and hands it to Writer, Filter
 * and Clock. BuildSyncApi, DepositApi, Contain and the Parity overloads only wrap their arguments
 * into records. The Begin and Suspend operations each have a local variant and a remote variant.
 * The local variant runs work on a state object in a task and waits for it. The remote variant
 * forwards a converted request through Client. Every failure surfaces as an IncidentException
 * carrying a fixed code, and PublishProgress consumes a clock key for each revision it dispatches.
 */
using BelteRia.Acid.Interfaces;
using BelteRia.Identity;
using BelteRia.Reference;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;

namespace Ledger
{
    public sealed partial class ApiPipeline : IWriterHost
    {
        /// <summary>
        /// Works in two passes over the same entries. The first pass must finish before the second,
        /// because each instruction record reads its key from the transaction that the .txn entry
        /// produced.
        /// </summary>
        public void Prime(IEnumerable<IFileContent> compressors)
        {
            // One empty array is reused as both trailing merge arguments and as the byte field of
            // every record built below.
            var not = Array.Empty<byte>();
            ITransactionDefinition current = Defaults.EmptyDefinition;
            // The list is walked twice below. A null result from AsList throws TDP6VLSK before any
            // entry is read.
            var kit = Enumerables.AsList(compressors)
                      ?? throw new IncidentException(
                          IdentityFactory.Create("TDP6VLSK"),
                          Array.Empty<string>());

            // Only the first entry whose name ends with ".txn" is used; the break skips any later
            // .txn entries.
            foreach (var compressor in kit) {
                if (FileContentFileName.Invoke(compressor).EndsWith(".txn")) {
                    // When Loader is null, the null-conditional call yields null and the same
                    // UE1GFI91 incident is thrown as for a failed deserialize.
                    var mapFile = Loader?.Deserialize<Transaction>(
                        ChunkMerger.Merge(
                            EntryContent.Invoke(compressor), not, not),
                            (Compress) EmbeddedData.ReadInt32(17064))
                        ?? throw new IncidentException(
                            IdentityFactory.Create("UE1GFI91"),
                            Array.Empty<string>());

                    current = mapFile;

                    break;
                }
            }

            // If no .txn entry matched, current still holds Defaults.EmptyDefinition, so this
            // throws only when that default is null.
            if (current == null) {
                throw new IncidentException(
                    IdentityFactory.Create("C7ASNEWA"),
                    Array.Empty<string>());
            }

            // Unlike the .txn search, every ".txf" entry is processed, in list order, and each
            // block's packets are applied in turn.
            foreach (var compressorB in kit) {
                if (FileContentFileName.Invoke(compressorB).EndsWith(".txf")) {
                    var messageMap = Loader?.Deserialize<InstructionBlock>(
                        ChunkMerger.Merge(
                            EntryContent.Invoke(compressorB), not, not),
                        (Compress) EmbeddedData.ReadInt32(17068))
                        ?? throw new IncidentException(
                            IdentityFactory.Create("I6YZ40XS"),
                            Array.Empty<string>());

                    var map = messageMap;

                    // Each packet gets its own ElementCommit, keyed by the block's InstructionBlockProgramKey and
                    // InstructionBlockElementKey values plus the ProgramStoreEnsure lookup against Root. Its
                    // RecordOperation pairs the packet with the key taken from current.
                    foreach (var packet in InstructionBlockInstructions.Invoke(map)) {
                        var memory = new ElementCommit(
                            InstructionBlockProgramKey.Invoke(map),
                            InstructionBlockElementKey.Invoke(map),
                            ProgramStoreEnsure.Invoke(Root,
                                InstructionBlockProgramKey.Invoke(map),
                                InstructionBlockElementKey.Invoke(map)));

                        var messageLine = new RecordOperation(
                            packet, TransactionRecordCounter.Invoke(
                                TransactionDefinitionRevision.Invoke(current)));

                        // ElementCommitConcurrency attaches the record to memory before ElementCommitFlush
                        // receives it, so the commit is handed on with its record in place.
                        ElementCommitConcurrency.Invoke(memory, messageLine);
                        ElementCommitFlush.Invoke(memory);
                    }
                }
            }

            // The transaction's name must parse as a ShortId, because its key becomes the program
            // key of every deposit and of the target record.
            if (!ShortId.TryParse(NameExtractor.Invoke(
                TransactionDefinitionRevision.Invoke(current)), out var id)) {
                throw new IncidentException(
                    IdentityFactory.Create("MG51XH8F"),
                    Array.Empty<string>());
            }

            // id2 starts from embedded data. A zero value means it is taken from the entries
            // instead.
            var id2 = (long) EmbeddedData.ReadInt32(17072);
            var collection =
                new Collection<ITransitionState>();

            var collection2 =
                new Collection<Deposit>();

            foreach (var e in TransactionDefinitionTransitions.Invoke(current)) {
                if (!ShortId.TryParse(TransitionStateLinearId8.Invoke(e),
                    out var id5)) {
                    throw new IncidentException(
                        IdentityFactory.Create("MG51XH8F"),
                        Array.Empty<string>());
                }

                // For example, with id2 at 0 and entry keys 12 then 40, id2 becomes 12 and stays
                // 12. It is only replaced while it is still zero.
                var ulong3 = id5.Key;

                if (id2 == 0L) {
                    id2 = ulong3;
                }

                // collection2 is created once before the loop, so deposits accumulate across
                // entries rather than being reset per entry.
                foreach (var item3 in DepositSource.Invoke(e)) {
                    collection2.Add(
                        new ProgramRecord2(
                            DepositDenomination.Invoke(item3),
                            id.Key, ulong3,
                            not, EmbeddedData.ReadInt32(17076),
                            "IDENTITY"));
                }

                // One Block is added per entry. Each gets a ContinuumRevision built from current's
                // name and AcidityOf value, and no program elements.
                collection.Add(
                    new Block(
                        new ContinuumRevision(NameExtractor.Invoke(
                            TransactionDefinitionRevision.Invoke(current)),
                            AcidityOf.Invoke(
                                TransactionDefinitionRevision.Invoke(current)),
                            EmbeddedData.ReadInt32(17080),
                            "IDENTITY"),
                        Array.Empty<IProgramElement>(),
                        collection2, not,
                        EmbeddedData.ReadInt32(17084),
                        "IDENTITY"));
            }

            // The rebuilt transaction keeps current's own parts but replaces its blocks with the
            // collection built above.
            var messageList = new Transaction(
                TransactionDefinitionAcidity.Invoke(current),
                TransactionRootReader.Invoke(current),
                TransactionDefinitionRevision.Invoke(current),
                collection,
                TransactionDefinitionIncidentId.Invoke(current),
                EmbeddedData.ReadInt32(17088),
                "IDENTITY");

            // The target record uses the parsed transaction key and id2, so it points at the first
            // nonzero entry key unless embedded data supplied one.
            var target =
                new ProgramRecord2(
                    EmbeddedData.ReadInt64(17092),
                        id.Key, id2,
                        Array.Empty<byte>(),
                        EmbeddedData.ReadInt32(17100), "IDENTITY");

            // Writer receives the transaction and target before Filter and Clock are updated.
            LedgerAdd.Invoke(Writer, messageList,
                target);

            RevisionRegistryRegister.Invoke(Filter,
                TransactionDefinitionRevision.Invoke(current));

            // The clock only moves forward. For example, at 10 with a key of 25 it is set to 25,
            // while at 30 it stays 30.
            if (Clock.CurrentKey() <
                TransactionRecordCounter.Invoke(TransactionDefinitionRevision.Invoke(current))) {
                Clock.SetCounter(
                    TransactionRecordCounter.Invoke(TransactionDefinitionRevision.Invoke(current)));
            }
        }

        /// <summary>
        /// Builds a block identified by treeId, binds the containers and marks the deposits on it,
        /// then wraps it in a holder.
        /// </summary>
        public ITransitionHolder BuildSyncApi(ShortId treeId, IContinuum treeContinuum,
            IEnumerable<IProgramElement> containers,
            IEnumerable<Deposit> treeMessages, byte[] rooted)
        {
            // The block starts with empty instruction and record collections; FragmentsBinder and
            // BlockDepositsSetter then act on it with the given containers and deposits.
            var blockTree = new Block(
                ContinuumConverter.Convert(treeContinuum),
                new Collection<InstructionBlock>(),
                new Collection<ProgramRecord2>(),
                rooted,
                EmbeddedData.ReadInt32(17104),
                IdFormatter.Format(treeId));

            FragmentsBinder.Invoke(
                blockTree,
                containers);

            BlockDepositsSetter.Invoke(
                blockTree,
                treeMessages);

            // The holder gets a fresh random id, separate from the treeId that names the block.
            var itemLine = new TransitionHolder(
                blockTree,
                EmbeddedData.ReadInt32(17108),
                IdFormatter
                    .Format(ShortId.CreateRandom()));

            return itemLine;
        }

        public DepositHandle DepositApi(long programKey,
            long revisionKey, long transitionKey,
            IEnumerable<IEntrantRecord> contains)
        {
            var item = new KeyedRecord(programKey,
                revisionKey, transitionKey, contains,
                EmbeddedData.ReadInt32(17112), "IDENTITY");

            return item;
        }

        /// <summary>
        /// The embedded value is narrowed to short before it reaches the entry.
        /// </summary>
        public IEntrantRecord Contain(long elementKey,
            byte[] entrant, Extension extension)
        {
            var element = new ExtensionEntry(elementKey,
                entrant, (short) EmbeddedData.ReadInt32(17116), extension,
                EmbeddedData.ReadInt32(17120), "IDENTITY");

            return element;
        }

        /// <summary>
        /// The one-argument overload sets only the program key. The other passes track, sync key,
        /// synced count and latency straight through.
        /// </summary>
        public ISyncSession Parity(long programKey)
        {
            var track = new ParityKey(programKey);

            return track;
        }

        public ISyncSession Parity(long programKey,
            Track track, long syncKey, long synced,
            long latency)
        {
            var parity = new ParityKey(programKey, track,
                syncKey, synced, latency);

            return parity;
        }

        /// <summary>
        /// Shares owner, request, token and a seeded transition with StartTask through a
        /// BeginState, then blocks until the task ends.
        /// </summary>
        private IContinuum BeginLocal(
            IBeginApi token, CancellationToken cancellation)
        {
            var state =
                new BeginState();

            state.owner = this;
            state.beginApi = token;
            state.cancellation = cancellation;

            // A transition with a fresh random id is in place before the task runs, so a task that
            // never replaces it still yields a revision.
            state.transition =
                new ContinuumRevision(IdFormatter.Format(
                    ShortId.CreateRandom()),
                    (Acidity) EmbeddedData.ReadInt32(17124),
                    EmbeddedData.ReadInt32(17128), "IDENTITY");

            // If the token is already cancelled, Task.Run does not start the work, and Wait then
            // throws OperationCanceledException.
            var task =
                Task.Run(state.StartTask,
                state.cancellation);

            try {
                task.Wait(state.cancellation);
            } catch (OperationCanceledException) {
                return new ContinuumRevision(
                        "V3SL2T3E", (Acidity) EmbeddedData.ReadInt32(17132),
                        EmbeddedData.ReadInt32(17136), "IDENTITY");
            } catch (AggregateException exception) {
                throw new IncidentException(
                    IdentityFactory.Create("TRCMQS38"),
                    exception, Array.Empty<string>());
            } catch (Exception exception2) {
                throw new IncidentException(
                    IdentityFactory.Create("A2QUJW6P"),
                    exception2, Array.Empty<string>());
            }

            // Even a task that finished without throwing must end in the status held in embedded
            // data, or A02VBIRA is thrown.
            if ((int) task.Status !=
                EmbeddedData.ReadInt32(17140)) {
                var id = IdentityFactory.Create("A02VBIRA");

                // The message array is sized from embedded data, and the status text is placed at
                // an embedded index.
                string[] array = new string[
                    EmbeddedData.ReadInt32(17144)];
                array[EmbeddedData.ReadInt32(17148)] =
                    task.Status.ToString();

                throw new IncidentException(id, array);
            }

            // Returns whatever state.transition holds after the task finished.
            return state.transition;
        }

        /// <summary>
        /// strict is ignored; both overloads behave the same.
        /// </summary>
        private IContinuum BeginLocal(
            IBeginApi token, bool strict,
            CancellationToken cancellation)
        {
            return BeginLocal(token, cancellation);
        }

        private IContinuum BeginRemote(
            IBeginApi token, CancellationToken cancellation)
        {
            var id8 = ForwardingHelper
                .Forward<BeginRequest, ContinuumRevision>(
                    Client,
                    BeginApiTimeLimit.Convert(
                        token),
                    EmbeddedData.ReadInt32(17152),
                    EmbeddedData.ReadInt32(17156) != 0,
                    null, null, (Compress) EmbeddedData.ReadInt32(17160),
                    cancellation);

            // A null reply from the forward call becomes L1HRERHZ, so callers never receive null.
            if (id8 == null) {
                throw new IncidentException(
                    IdentityFactory.Create("L1HRERHZ"),
                    Array.Empty<string>());
            }

            return id8;
        }

        /// <summary>
        /// In strict mode the request is refused with UQD5TVQB before Client is contacted.
        /// </summary>
        private IContinuum BeginRemote(
            IBeginApi token, bool strict,
            CancellationToken cancellation)
        {
            if (strict) {
                throw new IncidentException(
                    IdentityFactory.Create("UQD5TVQB"),
                    Array.Empty<string>());
            }

            var id8 = ForwardingHelper
                .Forward<BeginRequest, ContinuumRevision>(
                    Client,
                    BeginApiTimeLimit.Convert(
                        token),
                    EmbeddedData.ReadInt32(17164),
                    EmbeddedData.ReadInt32(17168) != 0,
                    null, null, (Compress) EmbeddedData.ReadInt32(17172),
                    cancellation);

            if (id8 == null) {
                throw new IncidentException(
                    IdentityFactory.Create("187Z2ZYM"),
                    Array.Empty<string>());
            }

            return id8;
        }

        /// <summary>
        /// Each call takes a new key from Clock.NextKey and a new random id, so repeated calls
        /// never share a revision key.
        /// </summary>
        private void PublishProgress(
            IContinuum current, ITimeLimit delta)
        {
            var patchCodes = new Revision(
                NameExtractor.Invoke(current),
                AcidityOf.Invoke(current),
                DateTime.UtcNow, Clock.NextKey(),
                EmbeddedData.ReadInt32(17176),
                IdFormatter.Format(
                ShortId.CreateRandom()));

            // The progress transaction carries no blocks and a null in place of the value that
            // Prime took from TransactionDefinitionIncidentId.
            var transaction =
                new Transaction(
                    AcidityOf.Invoke(current),
                    TimeLimitConverter.Convert(delta),
                    patchCodes,
                    new Collection<Block>(),
                    null,
                    EmbeddedData.ReadInt32(17180),
                    IdFormatter.Format(
                    ShortId.CreateRandom()));

            JobRunnerBegin.Invoke(Dispatcher,
                new TransactionJob(transaction));
        }

        /// <summary>
        /// Unlike BeginLocal, the token is not stored in the state. It only controls the job start
        /// and the wait.
        /// </summary>
        private IContinuum SuspendLocal(
            ITransitionHolder costs, CancellationToken stop)
        {
            var state = new ExecuteState();
            state.owner = this;
            state.transitionApi = costs;

            var task =
                System.Threading.Tasks.Task.Factory.StartNew(state.ApplyTimeLimit,
                    stop);

            try {
                task.Wait(stop);
            } catch (OperationCanceledException) {
                return new ContinuumRevision(
                        "PT6AB291",
                        (Acidity) EmbeddedData.ReadInt32(17184),
                        EmbeddedData.ReadInt32(17188),
                        "IDENTITY");
            } catch (AggregateException exception) {
                throw new IncidentException(
                    IdentityFactory.Create("CJ821AHM"),
                    exception, Array.Empty<string>());
            } catch (Exception exception2) {
                throw new IncidentException(
                    IdentityFactory.Create("SIVH514R"),
                    exception2, Array.Empty<string>());
            }

            // The job must end in the embedded status; otherwise QKHD5UA9 is thrown with the
            // status text.
            if ((int) task.Status !=
                EmbeddedData.ReadInt32(17192)) {
                var id = IdentityFactory.Create("QKHD5UA9");

                string[] array = new string[
                    EmbeddedData.ReadInt32(17196)];
                array[EmbeddedData.ReadInt32(17200)] =
                    task.Status.ToString();

                throw new IncidentException(id, array);
            }

            // The result comes from Synchronize2 on the same holder, not from the job itself.
            return Synchronize2(
                Dispatcher, state.transitionApi,
                stop);
        }

        /// <summary>
        /// flute is ignored.
        /// </summary>
        private IContinuum SuspendLocal(
            ITransitionHolder costs,
            bool flute, CancellationToken stop)
        {
            return SuspendLocal(costs,
                stop);
        }

        private IContinuum SuspendRemote(
            ITransitionHolder req,
            CancellationToken stop)
        {
            var id8 = ForwardingHelper
                .Forward<TransitionHolder, ContinuumRevision>(
                    Client,
                    TransitionConverter.Convert(
                        req),
                    EmbeddedData.ReadInt32(17204),
                    EmbeddedData.ReadInt32(17208) != 0,
                    null, null, (Compress) EmbeddedData.ReadInt32(17212),
                    stop);

            // A null reply becomes IJ5B68M4.
            if (id8 == null) {
                throw new IncidentException(
                    IdentityFactory.Create("IJ5B68M4"),
                    Array.Empty<string>());
            }

            return id8;
        }

        private IContinuum SuspendRemote(
            ITransitionHolder l, bool strict,
            CancellationToken stop)
        {
            // Strict mode refuses with X81D4MCJ before any forward call.
            if (strict) {
                throw new IncidentException(
                    IdentityFactory.Create("X81D4MCJ"),
                    Array.Empty<string>());
            }

            var id8 = ForwardingHelper
                .Forward<TransitionHolder, ContinuumRevision>(
                    Client,
                    TransitionConverter.Convert(
                        l),
                    EmbeddedData.ReadInt32(17216),
                    EmbeddedData.ReadInt32(17220) != 0,
                    null, null, (Compress) EmbeddedData.ReadInt32(17224),
                    stop);

            if (id8 == null) {
                throw new IncidentException(
                    IdentityFactory.Create("OXEU34TJ"),
                    Array.Empty<string>());
            }

            return id8;
        }
    }
}
