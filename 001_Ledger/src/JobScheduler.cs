/*
 * Keeps transactional scopes in a first-in, first-out queue and runs them one at a time. Begin
 * registers a job and rejects duplicates. Execute checks the transition's acidity, finds the
 * queued scope whose name matches the transition, runs it through ScopeHolder and, when the scope
 * ends in one of three states, dequeues the head and passes the new head to TransactionScopeRelease.
 * TryRollBack marks a matching job and drops it only when it shares the head's sequence.
 * ZipArchives converts IFileContent sets to zip archives on disk or in byte arrays and back, and
 * StatisticsCollector groups writes and deletes per cluster client into one batch each.
 */
using BelteRia.Acid;
using BelteRia.Acid.Interfaces;
using BelteRia.Bind.Interfaces;
using BelteRia.Identity;
using BelteRia.Reference;
using System.Collections.ObjectModel;
using System.IO.Compression;

namespace Ledger
{
    public sealed class JobScheduler : IJobRunner
    {
        /// <summary>
        /// The embedded value only sets the queue's initial capacity, and the queue still grows
        /// past it.
        /// </summary>
        private readonly Queue<ITransactionScope> jobs = new(EmbeddedData.ReadInt32(15028));
        /// <summary>
        /// Static, so every JobScheduler shares this one gate while each keeps its own queue; the
        /// initial and maximum counts come from embedded data.
        /// </summary>
        private static readonly SemaphoreSlim gate = new(EmbeddedData.ReadInt32(15032), EmbeddedData.ReadInt32(15036));

        public void Begin(ITransactionScope job)
        {
            gate.Wait();
            try
            {
                // Contains uses the scope's equality, so enqueuing the same job twice throws an
                // IncidentException whose single parameter is the job's extracted name.
                if (jobs.Contains(job))
                {
                    ShortId errorId = IdentityFactory.Create(@"T9AJ1F3N");
                    string[] parameters = new string[EmbeddedData.ReadInt32(14944)];
                    parameters[EmbeddedData.ReadInt32(14948)] = NameExtractor.Invoke(TransactionDefinitionRevision.Invoke(TransactionScopeTransaction.Invoke(job)));
                    throw new IncidentException(errorId, parameters);
                }

                jobs.Enqueue(job);
            }
            finally
            {
                gate.Release();
            }
        }

        public ITransactionScope?
        Execute(IProgramStore store, ITransitionState transition, CancellationToken cancellationToken)
        {
            Acidity acidity = AcidityOf.Invoke(TransitionStateContinuum.Invoke(transition));
            // One acidity value is accepted at once; any other must match one of the three values
            // checked next.
            if (acidity != (Acidity)EmbeddedData.ReadInt32(14952))
            {
                // A rejected acidity raises an incident carrying the transition's id and the
                // acidity's enum text.
                if (acidity != (Acidity)EmbeddedData.ReadInt32(14956)
                     && acidity != (Acidity)EmbeddedData.ReadInt32(14960)
                     && acidity != (Acidity)EmbeddedData.ReadInt32(14964))
                {
                    ShortId errorId = IdentityFactory.Create(@"OQG4S03O");
                    ShortId transitionId = IdentityFactory.Create(NameExtractor.Invoke(TransitionStateContinuum.Invoke(transition)));
                    string[] parameters = new string[EmbeddedData.ReadInt32(14968)];
                    parameters[EmbeddedData.ReadInt32(14972)] = acidity.ToString();
                    throw new IncidentException(errorId, transitionId, parameters);
                }
            }

            // If no queued job matches, scope keeps this default, and the null check further down
            // decides whether to throw.
            ITransactionScope? scope = ScopeDefaults.None;
            long sequence = EmbeddedData.ReadInt32(14976);
            gate.Wait();
            try
            {
                // The search runs between Wait and Release on the shared gate. The first job
                // whose name equals the transition's name by ordinal comparison wins.
                foreach (ITransactionScope candidate in jobs)
                {
                    if (cancellationToken.IsCancellationRequested) break;

                    if (string.CompareOrdinal(NameExtractor.Invoke(TransactionDefinitionRevision.Invoke(TransactionScopeTransaction.Invoke(candidate))), NameExtractor.Invoke(TransitionStateContinuum.Invoke(transition))) == 0)
                    {
                        scope = candidate;

                        if (!jobs.TryPeek(out ITransactionScope? head)) break;

                        // The sequence comes from the queue head, not from the matched candidate,
                        // so a job further back still runs with the head's sequence.
                        sequence = TransactionRecordCounter.Invoke(TransactionDefinitionRevision.Invoke(TransactionScopeTransaction.Invoke(head)));

                        break;
                    }
                }
            }
            finally
            {
                gate.Release();
            }

            // On cancellation the found scope, or the default, is returned without being run or
            // dequeued.
            if (cancellationToken.IsCancellationRequested) return scope;

            if (scope == null)
            {
                ShortId errorId = IdentityFactory.Create(@"LBH19P8H");
                string[] parameters = new string[EmbeddedData.ReadInt32(14980)];
                parameters[EmbeddedData.ReadInt32(14984)] = NameExtractor.Invoke(TransitionStateContinuum.Invoke(transition));
                throw new IncidentException(errorId, parameters);
            }

            // Running the scope may change its state, and TransactionScopeAcidity reads that state right
            // after.
            ScopeHolder.Invoke(scope, store, transition, sequence, cancellationToken);

            // Any state outside the three listed leaves the job queued and returns it, so the
            // caller may call Execute again later.
            if (TransactionScopeAcidity.Invoke(scope) != (Acidity)EmbeddedData.ReadInt32(14988) && TransactionScopeAcidity.Invoke(scope) != (Acidity)EmbeddedData.ReadInt32(14992) && TransactionScopeAcidity.Invoke(scope) != (Acidity)EmbeddedData.ReadInt32(14996)) return scope;

            gate.Wait();
            ITransactionScope dequeued;
            try
            {
                // TryDequeue removes whichever job is at the head. An empty queue throws, with the
                // transition's name as the parameter.
                if (!jobs.TryDequeue(out dequeued))
                {
                    ShortId errorId = IdentityFactory.Create(@"BFZ09F3V");
                    string[] parameters = new string[EmbeddedData.ReadInt32(15000)];
                    parameters[EmbeddedData.ReadInt32(15004)] = NameExtractor.Invoke(TransitionStateContinuum.Invoke(transition));
                    throw new IncidentException(errorId, parameters);
                }

                // The returned value is the executed scope, whatever entry was removed.
                dequeued = scope;
            }
            finally
            {
                // Because this runs in finally, the new head is passed to TransactionScopeRelease even
                // when dequeuing threw, unless cancellation was requested.
                if (!cancellationToken.IsCancellationRequested && jobs.TryPeek(out ITransactionScope? next)) TransactionScopeRelease.Invoke(next);

                gate.Release();
            }

            return dequeued;
        }

        public bool TryRollBack(ITransitionState transition)
        {
            gate.Wait();
            try
            {
                foreach (ITransactionScope job in jobs)
                {
                    // Start by finding the job (duh...) to declare a rollback for.

                    if (string.CompareOrdinal(NameExtractor.Invoke(TransactionDefinitionRevision.Invoke(TransactionScopeTransaction.Invoke(job))), NameExtractor.Invoke(TransitionStateContinuum.Invoke(transition))) != 0) continue;

                    // The matched job gets a fixed acidity before any check of its place in the
                    // queue, so it is marked even when it is not removed.
                    TransactionScopeAciditySetter.Invoke(job, (Acidity)EmbeddedData.ReadInt32(15008));

                    // Then check if this job is the job finishing right now.

                    if (!jobs.TryPeek(out ITransactionScope? head))
                    {
                        // Each exit's boolean result is read from embedded data rather than
                        // written as a literal.
                        return(EmbeddedData.ReadInt32(15012) != 0);
                    }

                    long sequence = TransactionRecordCounter.Invoke(TransactionDefinitionRevision.Invoke(TransactionScopeTransaction.Invoke(job)));

                    // Jobs share the head's sequence only when they are the head's, so a job
                    // further back stays queued, marked but not removed.
                    if (sequence.CompareTo(TransactionRecordCounter.Invoke(TransactionDefinitionRevision.Invoke(TransactionScopeTransaction.Invoke(head)))) != 0)
                    {
                        return(EmbeddedData.ReadInt32(15016) != 0);
                    }

                    // The head is dequeued and the next job, if any, is passed to
                    // TransactionScopeRelease.
                    if (jobs.TryDequeue(out ITransactionScope? dequeued)) if (jobs.TryPeek(out ITransactionScope? next)) TransactionScopeRelease.Invoke(next);

                    return(EmbeddedData.ReadInt32(15020) != 0);
                }
            }
            finally
            {
                gate.Release();
            }

            // This result is reached only when no queued job's name matches the transition.
            return EmbeddedData.ReadInt32(15024) != 0;
        }
    }

    #region Dependencies

    public static class ZipArchives
    {
        public static void WriteArchive(string path, IEnumerable<IFileContent> files)
        {
            // Deleting any existing file first means the archive holds only the given files.
            if (File.Exists(path)) File.Delete(path);

            using ZipArchive archive = ZipFile.Open(path, (ZipArchiveMode)EmbeddedData.ReadInt32(15040));
            foreach (IFileContent file in files)
            {
                // The entry name comes from FileContentFileName, and the bytes from EntryContent are
                // copied into the entry.
                ZipArchiveEntry entry = archive.CreateEntry(FileContentFileName.Invoke(file));
                using MemoryStream source = new(EntryContent.Invoke(file));
                using Stream target = entry.Open();
                source.CopyTo(target);
            }
        }

        public static IList<IFileContent> ReadArchive(string path)
        {
            // We'll copy the file contents to a seocnd stream instead. This is because the lazy nature of ZipArchive. In the ability that someone added a file (entry),
            // while we're still loading the data... Meaning disposing the source stream (file) before we're done. A memory stream will never mutate afterwards

            using Stream buffer = new MemoryStream();

            // The whole file is copied into memory, so the file handle is closed while entries are
            // still being read.
            using (FileStream file = new FileStream(path, (FileMode)EmbeddedData.ReadInt32(15044), (FileAccess)EmbeddedData.ReadInt32(15048)))
            {
                file.CopyTo(buffer);
                // After CopyTo the buffer sits at its end, and ReadArchiveStream seeks before
                // opening the archive.
                return ReadArchiveStream(buffer);
            }
        }

        public static IList<IFileContent> ReadArchiveStream(Stream stream)
        {
            // SortedList returns records ordered by full name, and a repeated entry name makes Add
            // throw ArgumentException.
            SortedList<string, IFileContent> records = new();

            stream.Seek(EmbeddedData.ReadInt32(15052), (SeekOrigin)EmbeddedData.ReadInt32(15056));

            using ZipArchive archive = new(stream);

            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                using Stream source = entry.Open();
                using MemoryStream target = new();
                source.CopyTo(target);
                // Each entry is copied into its own array, so records stay valid after the archive
                // and stream are disposed.
                records.Add(entry.FullName, new ArchiveFile(entry.FullName, target.ToArray()));
            }

            return records.Values;
        }

        public static byte[] ToArchiveBytes(IEnumerable<IFileContent> files)
        {
            using MemoryStream buffer = new();
            // The archive is disposed before ToArray is called, which writes the zip central
            // directory into the buffer first.
            using (ZipArchive archive = new(buffer, (ZipArchiveMode)EmbeddedData.ReadInt32(15060), EmbeddedData.ReadInt32(15064) != 0))
            {
                foreach (IFileContent file in files)
                {
                    ZipArchiveEntry entry = archive.CreateEntry(FileContentFileName.Invoke(file));
                    using MemoryStream source = new(EntryContent.Invoke(file));
                    using Stream target = entry.Open();
                    source.CopyTo(target);
                }
            }

            buffer.Position = EmbeddedData.ReadInt32(15068);

            return buffer.ToArray();
        }

        public static void SaveBytes(string path, byte[] data)
        {
            File.WriteAllBytes(path, data);
        }

        public static byte[] LoadBytes(string path)
        {
            return File.ReadAllBytes(path);
        }

        /// <summary>
        /// ReadArchiveStream copies every entry before returning, so disposing the buffer
        /// afterwards leaves the records usable.
        /// </summary>
        public static IEnumerable<IFileContent> ReadArchiveBytes(byte[] data)
        {
            using MemoryStream buffer = new(data);
            return ReadArchiveStream(buffer);
        }
    }

    public sealed class ArchiveFile : IFileContent
    {
        private string fileName;
        private byte[] data;

        public ArchiveFile(string name, byte[] content)
        {
            FileContentFileNameSetter.Assign(this, name);
            FileContentDataSetter.Assign(this, content);
        }

        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        public byte[] Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }
    }

    internal sealed class StatisticsCollector
    {
        private readonly IContinuum continuum;

        /// <summary>
        /// Keys follow the client's equality and the Dictionary's enumeration order, not any sort.
        /// </summary>
        private readonly Dictionary<IClusterClient, ChangeSet> sortedRecords = new();

        public StatisticsCollector(IContinuum continuum)
        {
            this.continuum = continuum;
        }
        /// <summary>
        /// The first write for a client creates its ChangeSet. The return value counts distinct
        /// clients, not writes.
        /// </summary>
        internal int Add(IClusterClient client, IWrite write)
        {
            if (!sortedRecords.TryGetValue(client, out ChangeSet changes))
            {
                changes = new ChangeSet();
                changes.Add2(write);
                sortedRecords.Add(client, changes);
            }
            else
            {
                changes.Add2(write);
            }

            return sortedRecords.Count;
        }
        /// <summary>
        /// Works like the write overload, but records the delete through Add3. The return value is
        /// again the number of distinct clients.
        /// </summary>
        internal int Add(IClusterClient client, IDelete delete)
        {
            if (!sortedRecords.TryGetValue(client, out ChangeSet changes))
            {
                changes = new ChangeSet();
                changes.Add3(delete);
                sortedRecords.Add(client, changes);
            }
            else
            {
                changes.Add3(delete);
            }

            return sortedRecords.Count;
        }
        internal IStatistics CollectStatistics(CancellationToken cancellationToken)
        {
            Collection<IStatistics> statistics = new();

            foreach (KeyValuePair<IClusterClient, ChangeSet> pair in sortedRecords)
            {
                // Each client gets one WriteBatch built from its change set's two derived values,
                // the shared continuum, an embedded number and the literal "IDENTITY".
                WriteBatch batch = new(ChangeSetWrites.Invoke(pair.Value), ChangeSetDeletes.Invoke(pair.Value), continuum, EmbeddedData.ReadInt32(15072), @"IDENTITY");
                statistics.Add(pair.Key.Write(batch, cancellationToken));
            }

            // Only the result at the embedded index is returned. With no clients recorded, the
            // Collection indexer throws ArgumentOutOfRangeException.
            return statistics[EmbeddedData.ReadInt32(15076)];
        }
    }

#endregion
}
