/*
 * Keeps three registries of asset bindings, bundle packages and dependency binders, each held
 * sorted so that List.BinarySearch can find, insert or replace entries. The RegisterAsset
 * overloads add to all three registries in one call. They also hand the package to WriterHostTransactDepositorSetter or
 * WriterHostIncidentDepositorSetter when the id key matches a stored key. Advance finds a registered sync session by
 * serial and decides whether it is due. It then pulls transaction batches in rounds and restores
 * the archive entries of each checkpoint onto one dependency node. Remove reads every .data file
 * under a folder, and TryGet and Contains answer lookups.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Threading;
using BelteRia.Identity;
using BelteRia.Reference;
using Microsoft.Extensions.Logging;

namespace Ledger;

/// <summary>
/// Keeps sorted registries of assets, bundles and dependencies and advances sync sessions.
/// </summary>
public sealed partial class ApiRouter : IClusterClient
{
    private readonly ILoggerFactory loggerFactory;
    private readonly ILogger logger;
    private readonly IRecordResolver resolver;
    private readonly IIncidentService context;
    private ISerialProvider? fallbackSource;
    private static string defaultPath;
    private readonly ShortId ownerId;
    private readonly string bundlePath;
    private readonly ShortId parentId;
    private readonly IBinaryCodec context2;
    private IWriterHost tracker;
    private bool booted;
    /// <summary>
    /// These lists stay ordered by their entries' default comparison, and every insert goes through
    /// the InsertSorted helpers; adding in any other way would break the binary searches.
    /// </summary>
    private readonly List<IProgramBinding> assetEntries = new List<IProgramBinding>();
    private readonly List<IArchiveService> bundleEntries = new List<IArchiveService>();
    private readonly List<IProgramBinder> dependencyEntries = new List<IProgramBinder>();
    /// <summary>
    /// Advance binary-searches this list, so it must stay sorted under the session comparison.
    /// </summary>
    private readonly List<ISyncSession> fileRecords = new List<ISyncSession>();
    /// <summary>
    /// Shared by Advance, which reads a position from it, and by TryGet.
    /// </summary>
    private readonly IIdIndex idIndex = new ApplianceIsolator();
    private readonly SemaphoreSlim gate = new SemaphoreSlim(EmbeddedData.ReadInt32(14936), EmbeddedData.ReadInt32(14940));

    /// <summary>
    /// The writer host is not kept in a field; it is passed to ApiRouterTransactorSetter.Invoke together with
    /// this instance.
    /// </summary>
    public ApiRouter(ILoggerFactory loggerFactory, ShortId ownerId, string bundlePath, ShortId parentId, IBinaryCodec codec, IWriterHost writerHost, IIncidentService incidents, IRecordResolver resolver)
    {
        this.loggerFactory = loggerFactory;
        logger = loggerFactory.CreateLogger("IBinder");
        this.ownerId = ownerId;
        context2 = codec;
        this.bundlePath = bundlePath;
        this.parentId = parentId;
        context2 = codec;
        ApiRouterTransactorSetter.Invoke(this, writerHost);
        context = incidents;
        this.resolver = resolver;
    }

    /// <summary>
    /// Registers an asset with its partitions.
    /// </summary>
    public void RegisterAsset(IBinaryCodec codec, ShortId id, ShortId organization, string primaryDeployment, Track track, IEnumerable<IPartitionInfo> partitions)
    {
        // An entry that compares equal to an existing one replaces it, so registering the same
        // asset again leaves one entry per list rather than a duplicate.
        InsertSortedAsset(new GraphSource(codec, WriterHostSchemaCache.Call(ClusterClientTransactor.Invoke(this)), id, track));
        SyncPackage package = new(id, organization, primaryDeployment, track, partitions);
        InsertSortedBundle(package);
        // The two key checks are independent, so a package can go to WriterHostTransactDepositorSetter, WriterHostIncidentDepositorSetter, both or
        // neither.
        if (id.Key.CompareTo(EmbeddedData.ReadInt64(13632)) == 0)
        {
            WriterHostTransactDepositorSetter.Call(ClusterClientTransactor.Invoke(this), package);
        }
        if (id.Key.CompareTo(EmbeddedData.ReadInt64(13640)) == 0)
        {
            WriterHostIncidentDepositorSetter.Call(ClusterClientTransactor.Invoke(this), package);
        }
        InsertSortedDependency(new CodeBundle(id, WriterHostSchemaCache.Call(ClusterClientTransactor.Invoke(this))));
        // Block is registered on the codec on every call, after all three lists have been updated.
        BinaryCodecInstances.Call(codec).RegisterAssembly<Block>();
    }

    /// <summary>
    /// Registers an asset served by a serial provider.
    /// </summary>
    public void RegisterAsset(IBinaryCodec codec, ShortId id, ShortId organization, ISerialProvider provider, Track track, bool limited)
    {
        InsertSortedAsset(new GraphSource(codec, WriterHostSchemaCache.Call(ClusterClientTransactor.Invoke(this)), id, track));
        // In this overload the package is built from the provider and the limited flag, while the
        // asset binding still uses the codec that was passed in.
        SyncPackage package = new(provider, id, track, limited);
        InsertSortedBundle(package);
        if (id.Key.CompareTo(EmbeddedData.ReadInt64(13648)) == 0)
        {
            WriterHostTransactDepositorSetter.Call(ClusterClientTransactor.Invoke(this), package);
        }
        if (id.Key.CompareTo(EmbeddedData.ReadInt64(13656)) == 0)
        {
            WriterHostIncidentDepositorSetter.Call(ClusterClientTransactor.Invoke(this), package);
        }
        InsertSortedDependency(new CodeBundle(id, WriterHostSchemaCache.Call(ClusterClientTransactor.Invoke(this))));
        BinaryCodecInstances.Call(codec).RegisterAssembly<Block>();
    }

    /// <summary>
    /// Registers an asset using the codec of the serial provider.
    /// </summary>
    public void RegisterAsset(ISerialProvider provider, IIncidentService incidents, ShortId id, Track track, bool limited)
    {
        // The binding's codec comes from SerialProviderSerial.Call(provider), and that same codec
        // receives the Block registration at the end.
        InsertSortedAsset(new GraphSource(provider, SerialProviderSerial.Call(provider), id, track));
        SyncPackage package = new(provider, id, track, limited);
        InsertSortedBundle(package);
        if (id.Key.CompareTo(EmbeddedData.ReadInt64(13664)) == 0)
        {
            WriterHostTransactDepositorSetter.Call(ClusterClientTransactor.Invoke(this), package);
        }
        if (id.Key.CompareTo(EmbeddedData.ReadInt64(13672)) == 0)
        {
            WriterHostIncidentDepositorSetter.Call(ClusterClientTransactor.Invoke(this), package);
        }
        InsertSortedDependency(new CodeBundle(id, WriterHostSchemaCache.Call(ClusterClientTransactor.Invoke(this))));
        BinaryCodecInstances.Call(SerialProviderSerial.Call(provider)).RegisterAssembly<Block>();
    }

    /// <summary>
    /// Determines whether an asset with the specified ID is registered.
    /// </summary>
    public bool Contains(ShortId id)
    {
        GraphSource probe = new GraphSource(id);
        // BinarySearch returns a non-negative index for a match and the complement of the
        // insertion point otherwise; the probe needs only the id because the search only compares.
        // The two stored values turn that index into the returned flag.
        return (assetEntries.BinarySearch(probe) < EmbeddedData.ReadInt32(13680) ? 1 : 0) == EmbeddedData.ReadInt32(13684);
    }

    /// <summary>
    /// Advances the sync session of the specified serial when it is due.
    /// </summary>
    public void Advance(long serial, long interval)
    {
        // The probe session built for the serial is used only for the search; once found, the
        // registered instance replaces it.
        ISyncSession session = WriterHostParity.Call(ClusterClientTransactor.Invoke(this), serial);
        int index = fileRecords.BinarySearch(session);
        if (index < EmbeddedData.ReadInt32(13688))
        {
            throw new IncidentException(IdentityFactory.Create("LQRXZYEF"), Array.Empty<string>());
        }
        session = fileRecords[index];
        // A session whose state reads as the stored value is refused before SyncSessionLock runs, so
        // the finally block is not reached in that case.
        if ((int)SyncSessionTrack.Call(session) == EmbeddedData.ReadInt32(13692))
        {
            throw new IncidentException(IdentityFactory.Create("IQ7BQWY6"), Array.Empty<string>());
        }
        // The finally block calls SyncSessionUnlock after SyncSessionLock in every case: on an early
        // return when the session is not due, on completion, and when a pull or lookup throws.
        try
        {
            SyncSessionLock.Call(session);
            // An interval equal to the stored value decides the due flag directly; otherwise an
            // interval of zero falls back to the session's own interval.
            bool due = interval == EmbeddedData.ReadInt32(13696);
            if (!due && interval == 0L)
            {
                interval = SyncSessionLatency.Call(session);
            }
            if (!due)
            {
                // For example, recorded ticks of 1,000 plus an interval of 500 give 1,500, which
                // is compared with DateTime.UtcNow.Ticks; the 1-or-0 result is then matched
                // against a stored value.
                due = (SyncSessionSynced.Call(session) + interval < DateTime.UtcNow.Ticks ? 1 : 0) == EmbeddedData.ReadInt32(13700);
            }
            if (!due)
            {
                return;
            }
            // The bundle, index position and node are resolved once before the loop, so every
            // round restores entries onto the same node.
            IArchiveService bundle = GetBin(serial);
            bool done = (byte)EmbeddedData.ReadInt32(13704) != 0;
            int round = EmbeddedData.ReadInt32(13708);
            long position = IndexPosition.Call(idIndex, serial);
            IDependencyNode node = WriterHostCreateAppendWriter.Call(ClusterClientTransactor.Invoke(this), position);
            SyncSessionSyncedSetter.Call(session, DateTime.UtcNow.Ticks);
            // The loop stops when the session's marker equals the marker of the last batch, or
            // when the round count reaches the stored limit. The limit bounds the loop even if the
            // markers never meet.
            while (!done && round < EmbeddedData.ReadInt32(13736))
            {
                // Each batch is requested from the session's current marker, and the marker the
                // batch reports is passed back to the session at once.
                ISyncSession2 batch = WriterHostSynchronize.Call(ClusterClientTransactor.Invoke(this), WriterHostSyncApi.Call(ClusterClientTransactor.Invoke(this), SyncSessionSyncKey.Call(session), serial), CancellationToken.None);
                SyncSessionSyncKeySetter.Call(session, SyncSession2SyncKey.Call(batch));
                // Transactions are keyed by identifier in a SortedList, so Add throws an
                // ArgumentException if one batch repeats an identifier.
                SortedList<long, ITransactionRecord> transactions = new SortedList<long, ITransactionRecord>();
                Collection<ZipKey> keys = new Collection<ZipKey>();
                foreach (ISyncTransaction transaction in SyncSession2SyncTransactions.Call(batch))
                {
                    SyncSessionSyncKeySetter.Call(session, SyncTransactionTransactionKey.Call(transaction));
                    transactions.Add(SyncTransactionRevisionKey.Call(transaction), WriterHostRevision.Call(ClusterClientTransactor.Invoke(this), new ShortId(SyncTransactionRevisionKey.Call(transaction)), SyncTransactionAcidity.Call(transaction), new DateTime(SyncTransactionTicks.Call(transaction)), SyncTransactionTransactionKey.Call(transaction)));
                    foreach (ITransitionCheckpoint checkpoint in SyncTransactionSyncDeposits.Call(transaction))
                    {
                        // Each checkpoint becomes a key carrying its transaction's identifier, so
                        // pulled keys can be matched back to their transactions below.
                        keys.Add(new RevisionRecord(SyncTransactionRevisionKey.Call(transaction), CheckpointTransitionKey.Call(checkpoint), null, Array.Empty<byte>(), EmbeddedData.ReadInt32(13712), "IDENTITY"));
                    }
                }
                ZipKeyList keyList = new ZipKeyList(SyncSession2ProgramKey.Call(batch), keys, EmbeddedData.ReadInt32(13716), "IDENTITY");
                // Every key returned by Pull must belong to a transaction in this batch. An
                // unknown key aborts the advance with an incident whose argument is the key's
                // identifier, formatted with the invariant culture.
                foreach (ZipKey key in KeyedRecordCollection.Call(Pull(keyList, CancellationToken.None)))
                {
                    if (!transactions.TryGetValue(ZipKeyRevisionKey.Call(key), out ITransactionRecord? record))
                    {
                        ShortId code = IdentityFactory.Create("MFVOINDQ");
                        string[] arguments = new string[EmbeddedData.ReadInt32(13720)];
                        ShortId keyId = new ShortId(ZipKeyRevisionKey.Call(key));
                        arguments[EmbeddedData.ReadInt32(13724)] = ShortIdToString.Invoke(ref keyId, CultureInfo.InvariantCulture);
                        throw new IncidentException(code, arguments);
                    }
                    foreach (IFileContent file in ArchiveEntries.Call(bundle, key))
                    {
                        byte[] empty = Array.Empty<byte>();
                        // Only files whose names end in .meta or .content are restored. Each is
                        // merged with two empty buffers, deserialized as Transaction2, set as the
                        // node's owner and closed against the matching record, so a later file
                        // replaces the owner set by an earlier one.
                        if (FileContentFileName.Call(file).EndsWith(".meta") || FileContentFileName.Call(file).EndsWith(".content"))
                        {
                            Transaction2 entry = ClusterClientSerial.Invoke(this).Deserialize<Transaction2>(ChunkMerger.Merge(EntryContent.Call(file), empty, empty), (Compress)EmbeddedData.ReadInt32(13728));
                            node.Owner = entry;
                            DependencyNodeProcess.Call(node, record);
                        }
                    }
                }
                // The round counter grows by a stored step after each batch.
                round += EmbeddedData.ReadInt32(13732);
                done = SyncSessionSyncKey.Call(session) == SyncSession2SyncKey.Call(batch);
            }
        }
        finally
        {
            SyncSessionUnlock.Call(session);
        }
    }

    /// <summary>
    /// Reads every data archive below the specified directory.
    /// </summary>
    public void Remove(string path)
    {
        // A missing folder raises an incident that carries the path as its argument.
        if (!Directory.Exists(path))
        {
            ShortId code = IdentityFactory.Create("CT3W6BM6");
            string[] arguments = new string[EmbeddedData.ReadInt32(13740)];
            arguments[EmbeddedData.ReadInt32(13744)] = path;
            throw new IncidentException(code, arguments);
        }
        // Buffer size, name matching and recursion into subdirectories are all read from stored
        // values rather than given by the caller.
        EnumerationOptions options = new EnumerationOptions
        {
            BufferSize = EmbeddedData.ReadInt32(13748),
            MatchType = (MatchType)EmbeddedData.ReadInt32(13752),
            RecurseSubdirectories = EmbeddedData.ReadInt32(13756) != 0
        };
        foreach (string file in Directory.EnumerateFiles(path, "*.data", options))
        {
            // Each archive is handed on as soon as it is read, so a file that fails to read stops
            // the loop after the earlier files have already been passed on.
            WriterHostPrime.Call(ClusterClientTransactor.Invoke(this), ZipArchives.ReadArchive(file));
        }
    }

    /// <summary>
    /// Reads only the id index, which none of the registration methods in this class update.
    /// </summary>
    public bool TryGet(ShortId id, out IApplianceAllocation? allocation)
    {
        return IndexLookup.Call(idIndex, id, out allocation);
    }

    private void InsertSortedAsset(IProgramBinding entry)
    {
        // When no equal entry exists, List.BinarySearch returns the complement of the insertion
        // point; ~index turns it back into that position, which keeps the list sorted for later
        // searches.
        int index = assetEntries.BinarySearch(entry);
        if (index < EmbeddedData.ReadInt32(13760))
        {
            // Insert the entry in the correct position.
            assetEntries.Insert(~index, entry);
        }
        else
        {
            // Update the existing entry.
            assetEntries[index] = entry;
        }
    }

    private void InsertSortedBundle(IArchiveService entry)
    {
        // Uses the same insert-or-replace rule as the asset list, so Advance's GetBundle lookups
        // see one package per comparable key.
        int index = bundleEntries.BinarySearch(entry);
        if (index < EmbeddedData.ReadInt32(13764))
        {
            // Insert the entry in the correct position.
            bundleEntries.Insert(~index, entry);
        }
        else
        {
            // Update the existing entry.
            bundleEntries[index] = entry;
        }
    }

    private void InsertSortedDependency(IProgramBinder entry)
    {
        // Uses the same insert-or-replace rule, so a re-registered id replaces its dependency
        // binder instead of adding another.
        int index = dependencyEntries.BinarySearch(entry);
        if (index < EmbeddedData.ReadInt32(13768))
        {
            // Insert the entry in the correct position.
            dependencyEntries.Insert(~index, entry);
        }
        else
        {
            // Update the existing entry.
            dependencyEntries[index] = entry;
        }
    }
}
