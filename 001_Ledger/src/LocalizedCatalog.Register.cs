/*
 * Keeps three sorted lists (subjects, key/value item records and ordinal entries) plus a list of
 * row operations, and packages them into a Transaction2 for lookup or serialization. The Register
 * methods add subjects, which AddSubject rejects as duplicates through a binary search. They then
 * resolve each subject to an item record and an ordinal entry, creating either one with an
 * Interlocked-incremented running id when the sorted search misses. The Content methods build
 * lists of RegisterEntry rows and append them to Operations as an Instance tagged with the
 * operation name. Clear resets the counters and lists from embedded values. Every lookup uses
 * BinarySearch, and the lists stay sorted because each insert goes at the complemented search
 * index.
 */
using System.Collections.ObjectModel;
namespace Ledger
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Threading;
    using global::System.Threading.Tasks;
    using global::Humanizer;
    public sealed partial class LocalizedCatalog : IElementRegistry
    {
        /// <summary>
        /// Delegates to Humanizer's Pascalize, so "some_title" becomes "SomeTitle"; it keeps no
        /// state.
        /// </summary>
        public static string ToPascalCase(string text)
        {
            return global::Humanizer.InflectorExtensions.Pascalize(text);
        }

        /// <summary>
        /// Builds a new Transaction2 on every call, stamped with DateTime.UtcNow and given the
        /// current item, ordinal and operation lists of this catalog.
        /// </summary>
        public IResourceSource FindRelation(global::BelteRia.Identity.ShortId programId, global::BelteRia.Identity.ShortId elementId)
        {
            return new Transaction2(
                IdFormatter.Apply(programId),
                IdFormatter.Apply(elementId),
                DateTime.UtcNow,
                string.Empty,
                itemRecords,
                pendingItems,
                Operations,
                EmbeddedData.ReadInt32(10088),
                ("IDENTITY"));
        }

        /// <summary>
        /// The pageSize and retryCount fields seed the ids handed out by ResolveEntry and
        /// ResolveOrdinal, so resetting them here restarts those ids after a clear.
        /// </summary>
        public void Clear()
        {
            this.pageSize = EmbeddedData.ReadInt32(10092);
            this.retryCount = EmbeddedData.ReadInt32(10096);
            this.maxDepth = EmbeddedData.ReadInt32(10100);
            this.timeoutSeconds = EmbeddedData.ReadInt32(10104);
            this.batchSize = EmbeddedData.ReadInt32(10108);
            this.subjects = new List<global::BelteRia.Protocol.Interfaces.ISubject>(EmbeddedData.ReadInt32(10112));
            this.itemRecords = new List<IKeyValueEntry>(EmbeddedData.ReadInt32(10116));
            this.pendingItems = new List<IOrdinalEntry>(EmbeddedData.ReadInt32(10120));
            // This must run before Operations is reassigned on the next line, because afterwards
            // the old operations are no longer reachable from this object.
            foreach (var id in this.Operations) RowChangeCellsSetter.Invoke(id, new Collection<IKeyValueEntry>());
            this.Operations = new List<IRowChange>(EmbeddedData.ReadInt32(10124));
            GC.Collect();
        }

        /// <summary>
        /// Registers a subject under the caller's subjectId and returns that same id. AddSubject
        /// throws if a subject that compares equal is already present, and the lists are left
        /// unchanged.
        /// </summary>
        public global::BelteRia.Identity.ShortId Register(global::BelteRia.Identity.ShortId programId, global::BelteRia.Identity.ShortId elementId, string @namespace, global::BelteRia.Identity.ShortId subjectId, int ordinal)
        {
            var subject = new Subject(programId, elementId, @namespace, subjectId, EmbeddedData.ReadInt32(10128) != 0, ordinal);
            this.AddSubject(subject);
            return subjectId;
        }

        /// <summary>
        /// Each pair's key is looked up as a subject, and FindSubject throws if it is absent. The
        /// subject is then resolved to its ordinal entry, which creates item records and ordinal
        /// entries on first use. The subjectId itself resolves to an item record whose key, through
        /// KeyValueEntryKey, becomes the Instance's origin. The operation name comes from the
        /// enum's ToString, for example "Insert".
        /// </summary>
        public void Content(
            global::BelteRia.Identity.ShortId subjectId,
            global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<global::BelteRia.Identity.ShortId, string>> combos,
            bool caseSensitive = true,
            global::BelteRia.Reference.OperationType operation = global::BelteRia.Reference.OperationType.Insert)
        {
            Collection<IKeyValueEntry> list = new();
            foreach (var (key, value) in combos) list.Add(new RegisterEntry(KeyOf.Invoke(this.ResolveOrdinal(this.FindSubject(key), caseSensitive)), value, EmbeddedData.ReadInt32(10132), ("IDENTITY")));
            var Delete = new Instance(KeyValueEntryKey.Invoke(this.ResolveEntry(this.FindSubject(subjectId), caseSensitive)), operation.ToString(), list, EmbeddedData.ReadInt32(10136), ("IDENTITY"));
            this.Operations.Add(Delete);
        }

        /// <summary>
        /// The subject is added before its ordinal entry is resolved, so a duplicate throws before
        /// any item record or ordinal entry is created.
        /// </summary>
        public IOrdinalEntry Register(
            global::BelteRia.Identity.ShortId programId,
            global::BelteRia.Identity.ShortId elementId,
            IColumnDefinition attribute)
        {
            var subject = new Subject(programId, elementId,
                ColumnDefinitionNs.Invoke(attribute),
                IdentityFactory.Apply(ColumnDefinitionOrigin.Invoke(attribute)),
                EmbeddedData.ReadInt32(10140) != 0,
                EmbeddedData.ReadInt32(10144));
            this.AddSubject(subject);
            return this.ResolveOrdinal(subject, EmbeddedData.ReadInt32(10148) != 0);
        }

        /// <summary>
        /// Flushes the envelope first, then builds operations and discover operations in that
        /// order; model building runs only when meta is true.
        /// </summary>
        public void Discover(
            IRecordEnvelope model,
            bool meta,
            global::System.Threading.CancellationToken cancel)
        {
            model.Flush();
            this.BuildOperations(model, cancel);
            this.BuildDiscoverOperations(model, cancel);
            if (meta) this.BuildModel(model, cancel);
        }
        
        /// <summary>
        /// Registers only the attributes for which IsOrigin is true, and checks the cancellation
        /// token before each one. The automatic flag starts from an embedded value. While it is
        /// false, the next registered entry is passed to ModelEntityOriginOrdinalSetter with the entity, and the
        /// flag is then re-read from embedded data. Each registered attribute receives its entry's
        /// key through ColumnDefinitionKeySetter.
        /// </summary>
        public void Register(
            global::BelteRia.Identity.ShortId programId,
            global::BelteRia.Identity.ShortId elementId,
            IModelEntity entity,
            global::System.Threading.CancellationToken cancel)
        {
            var automatic = (byte)EmbeddedData.ReadInt32(10152) != 0;
            foreach (var attribute in ModelEntityAttributes.Invoke(entity))
            {
                if (attribute.IsOrigin())
                {
                    cancel.ThrowIfCancellationRequested();
                    IOrdinalEntry entry = ElementRegistryRegister.Register(this, programId, elementId, attribute);
                    if (!automatic) { ModelEntityOriginOrdinalSetter.Invoke(entity, OrdinalEntryOrigin.Invoke(entry)); automatic = (byte)EmbeddedData.ReadInt32(10156) != 0; }
                    ColumnDefinitionKeySetter.Invoke(attribute, KeyOf.Invoke(entry));
                }
            }
        }

        /// <summary>
        /// Unlike the subject-based overload, this one uses the keys as given with no subject
        /// lookup, so it creates no item records or ordinal entries.
        /// </summary>
        public void Content(
            int originKey,
            global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<int, string>> keyPairs,
            global::BelteRia.Reference.OperationType operation = global::BelteRia.Reference.OperationType.Insert)
        {
            Collection<IKeyValueEntry> list = new();
            foreach (var keyPair in keyPairs) list.Add(new RegisterEntry(keyPair.Key, keyPair.Value, EmbeddedData.ReadInt32(10160), ("IDENTITY")));
            var Insert = new Instance(originKey, operation.ToString(), list, EmbeddedData.ReadInt32(10164), ("IDENTITY"));
            this.Operations.Add(Insert);
        }

        /// <summary>
        /// Serializes a fresh Transaction2 built with the same fields as FindRelation; the
        /// compression mode is cast from an embedded value.
        /// </summary>
        public byte[] ExportBytes(IBinaryCodec codec, global::BelteRia.Identity.ShortId programId, global::BelteRia.Identity.ShortId elementId)
        {
            return codec.Serialize<Transaction2>(
                new Transaction2(IdFormatter.Apply(programId), IdFormatter.Apply(elementId),
                    DateTime.UtcNow, string.Empty, itemRecords, pendingItems, Operations, EmbeddedData.ReadInt32(10168), ("IDENTITY")),
                (global::BelteRia.Reference.Compress)EmbeddedData.ReadInt32(10172));
        }

        /// <summary>
        /// The subject's item record is resolved first, so every ordinal entry has a matching item
        /// record. The probe is a Symbol holding the entry key and the label. The caseSensitive
        /// flag picks numberFormatter or collator as the comparer. On a miss, retryCount is
        /// incremented atomically and becomes the new entry's id.
        /// </summary>
        private IOrdinalEntry ResolveOrdinal(global::BelteRia.Protocol.Interfaces.ISubject subject, bool caseSensitive)
        {
            var entry = this.ResolveEntry(subject, caseSensitive);
            var entryKey = KeyValueEntryKey.Invoke(entry);
            string label = this.allowFallback ?
                VarianceSubject.Invoke(SubjectFieldFqn.Invoke(subject, (ToggleState)EmbeddedData.ReadInt32(10176))) :
                VarianceSubject.Invoke(SubjectField.Invoke(subject));
            IOrdinalEntry Instance = new Symbol(entryKey, label);
            var ndx = caseSensitive ? this.pendingItems.BinarySearch(Instance, this.numberFormatter) : this.pendingItems.BinarySearch(Instance, this.collator);
            if (ndx < EmbeddedData.ReadInt32(10180))
            {
                Instance = new Symbol(
                    Interlocked.Increment(ref this.retryCount),
                    KeyValueEntryKey.Invoke(entry),
                    this.allowFallback ?
                        VarianceSubject.Invoke(SubjectFieldFqn.Invoke(subject, (ToggleState)EmbeddedData.ReadInt32(10184))) :
                        VarianceSubject.Invoke(SubjectField.Invoke(subject)),
                    SubjectOrdinal.Invoke(subject));
                // BinarySearch returns the bitwise complement of the insertion point on a miss, so
                // inserting at ~ndx keeps the list sorted. For example, a miss that belongs at
                // index 2 returns -3, and ~(-3) is 2.
                this.pendingItems.Insert(~ndx, Instance);
            }
            else Instance = this.pendingItems[ndx];
            return Instance;
        }

        /// <summary>
        /// Follows the same search-or-insert pattern as ResolveOrdinal, but on itemRecords. The
        /// caseSensitive flag chooses dateFormatter or messageFormatter, and the running id comes
        /// from pageSize.
        /// </summary>
        private IKeyValueEntry ResolveEntry(global::BelteRia.Protocol.Interfaces.ISubject subject, bool caseSensitive)
        {
            IKeyValueEntry Instance = new RegisterEntry(EmbeddedData.ReadInt32(10188), VarianceSubject.Invoke(SubjectElementFqn.Invoke(subject, (ToggleState)EmbeddedData.ReadInt32(10192))), EmbeddedData.ReadInt32(10196), ("IDENTITY"));
            var ndx = caseSensitive ? this.itemRecords.BinarySearch(Instance, this.dateFormatter) : this.itemRecords.BinarySearch(Instance, this.messageFormatter);
            if (ndx < EmbeddedData.ReadInt32(10200))
            {
                Instance = new RegisterEntry(Interlocked.Increment(ref this.pageSize), VarianceSubject.Invoke(SubjectElementFqn.Invoke(subject, (ToggleState)EmbeddedData.ReadInt32(10204))), EmbeddedData.ReadInt32(10208), ("IDENTITY"));
                this.itemRecords.Insert(~ndx, Instance);
            } else Instance = this.itemRecords[ndx];
            return Instance;
        }
        
        /// <summary>
        /// Uses the subjects' default comparison, so any subject that compares equal counts as a
        /// duplicate; on a match the method throws before inserting.
        /// </summary>
        private void AddSubject(global::BelteRia.Protocol.Interfaces.ISubject subject)
        {
            int ndx = this.subjects.BinarySearch(subject);
            if (ndx >= EmbeddedData.ReadInt32(10212))
                throw new Exception("ISubject with SubjectId " + SubjectSubjectId.Invoke(subject) + " already exists");
            this.subjects.Insert(~ndx, subject);
        }
        
        /// <summary>
        /// Builds a probe Subject that carries only the id and searches with the default
        /// comparison, so lookups by id depend on that comparison. A miss throws rather than
        /// returning null.
        /// </summary>
        private global::BelteRia.Protocol.Interfaces.ISubject FindSubject(global::BelteRia.Identity.ShortId subjectId)
        {
            var Instance = new Subject(subjectId);
            int ndx = this.subjects.BinarySearch(Instance);
            if (ndx < EmbeddedData.ReadInt32(10216))
                throw new Exception($"ISubject with SubjectId {subjectId} not found");
            return this.subjects[ndx];
        }
    }
}
