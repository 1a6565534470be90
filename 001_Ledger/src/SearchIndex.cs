/*
 * Keeps sorted in-memory lists of interned names, groups, descriptors, cursors and revisions for
 * one base, and answers lookups on them by binary search. Most store methods search a list and
 * insert at the complement of the search result on a miss, so the lists stay ordered by their
 * element comparers. On a hit, the stored instance is returned or updated instead of the new one.
 * Flush and Clear rebuild label groups from the record sources of the own cursor and of all other
 * cursors, each under its own lock. Search and SearchPaged read those groups, and CreateRevision
 * finds the revision in effect at a given time from revisions kept sorted by time.
 */
namespace Ledger
{
    /// <summary>
    /// In-memory index of the names, groups, descriptors, cursors and revisions of a base
    /// </summary>
    /// <seealso cref="IQueryPlanner" />
    public sealed class SearchIndex : IQueryPlanner, IQuadTuple<System.Collections.Generic.IEnumerable<System.String>, System.Collections.Generic.IEnumerable<System.String>, System.Collections.Generic.IEnumerable<System.String>, System.Collections.Generic.IEnumerable<IRecordSource2>, System.Collections.Generic.IEnumerable<IDescriptor>>
    {
        /// <summary>
        /// The identity of the base
        /// </summary>
        private readonly BelteRia.Identity.ShortId identity;

        /// <summary>
        /// The event counter
        /// </summary>
        private long eventCounter;

        /// <summary>
        /// The database culture
        /// </summary>
        private readonly System.Globalization.CultureInfo culture;

        /// <summary>
        /// The read-only flag
        /// </summary>
        private readonly bool readOnly;

        /// <summary>
        /// The enabled flag
        /// </summary>
        private readonly bool enabled;

        /// <summary>
        /// The interned names
        /// </summary>
        private readonly System.Collections.Generic.List<System.String> names = new System.Collections.Generic.List<System.String>();

        /// <summary>
        /// The pending names
        /// </summary>
        private readonly System.Collections.Generic.List<System.String> pendingNames = new System.Collections.Generic.List<System.String>();

        /// <summary>
        /// The extra names
        /// </summary>
        private readonly System.Collections.Generic.List<System.String> extraNames = new System.Collections.Generic.List<System.String>();

        /// <summary>
        /// The groups
        /// </summary>
        private readonly System.Collections.Generic.List<IRecordSource2> groups = new System.Collections.Generic.List<IRecordSource2>();

        /// <summary>
        /// The terms
        /// </summary>
        private readonly System.Collections.Generic.List<IDescriptor> terms = new System.Collections.Generic.List<IDescriptor>();

        /// <summary>
        /// The cursors
        /// </summary>
        private readonly System.Collections.Generic.List<IEntityCursor> cursors = new System.Collections.Generic.List<IEntityCursor>();

        /// <summary>
        /// The label groups of the own cursor
        /// </summary>
        private System.Collections.Generic.List<NameGroup> ownGroups = new System.Collections.Generic.List<NameGroup>();

        /// <summary>
        /// The label groups of the other cursors
        /// </summary>
        private System.Collections.Generic.List<NameGroup> otherGroups = new System.Collections.Generic.List<NameGroup>();

        /// <summary>
        /// The lock of the own label groups
        /// </summary>
        private readonly object ownGroupsLock = new object();

        /// <summary>
        /// The lock of the other label groups
        /// </summary>
        private readonly object otherGroupsLock = new object();

        /// <summary>
        /// The revisions
        /// </summary>
        private readonly System.Collections.Generic.List<ITransactionRecord> revisions = new System.Collections.Generic.List<ITransactionRecord>();

        /// <summary>
        /// The revisions ordered by time
        /// </summary>
        private readonly System.Collections.Generic.List<ITransactionRecord> revisionsByTime = new System.Collections.Generic.List<ITransactionRecord>();

        /// <summary>
        /// The meta revisions
        /// </summary>
        private readonly System.Collections.Generic.List<IRevisionedProgram> metaRevisions = new System.Collections.Generic.List<IRevisionedProgram>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchIndex" /> class
        /// </summary>
        /// <param name="identity">The identity of the base</param>
        /// <param name="culture">The database culture</param>
        /// <param name="readOnly">The read-only flag</param>
        /// <param name="enabled">The enabled flag</param>
        public SearchIndex(BelteRia.Identity.ShortId identity, System.Globalization.CultureInfo culture, bool readOnly, bool enabled)
        {
            // The identity later splits cursors into the own cursor and the others in Flush and
            // Clear, and the two flags set the comparers for those two group sets.
            this.identity = identity;
            this.culture = culture;
            this.readOnly = readOnly;
            this.enabled = enabled;
        }

        /// <summary>
        /// Gets the identity of the base
        /// </summary>
        /// <returns>BelteRia.Identity.ShortId</returns>
        public BelteRia.Identity.ShortId GetIdentity()
        {
            // Flush and Clear compare only the Key of this identity with each cursor's id, so
            // cursors whose Keys match count as the own cursor.
            return identity;
        }

        /// <summary>
        /// Returns the next event number
        /// </summary>
        /// <returns>System.Int64</returns>
        public long Ticks()
        {
            // Interlocked.Increment is atomic and returns the new value, so concurrent callers
            // each get a distinct number; the counter starts at the long default of 0, so the
            // first call returns 1.
            return System.Threading.Interlocked.Increment(ref eventCounter);
        }

        /// <summary>
        /// Gets the database culture
        /// </summary>
        /// <returns>System.Globalization.CultureInfo</returns>
        public System.Globalization.CultureInfo Culture()
        {
            return culture;
        }

        /// <summary>
        /// Gets the read-only flag
        /// </summary>
        /// <returns>System.Boolean</returns>
        public bool IsReadOnly()
        {
            // Flush uses this flag for both its sort comparer and its label comparison, and Search
            // uses it for own-group lookups, so all three order labels the same way.
            return readOnly;
        }

        /// <summary>
        /// Gets the enabled flag
        /// </summary>
        /// <returns>System.Boolean</returns>
        public bool IsEnabled()
        {
            // The enabled flag plays the same role for the other cursors' groups in both Clear
            // overloads and in Search with own set to false.
            return enabled;
        }

        /// <summary>
        /// Gets the interned names
        /// </summary>
        /// <returns>System.Collections.Generic.IEnumerable</returns>
        public System.Collections.Generic.IEnumerable<System.String> GetNames()
        {
            // This getter and the ones below return the live field lists, not copies, so callers
            // see later inserts and must not change the lists while the index is using them.
            return names;
        }

        /// <summary>
        /// Gets the pending names
        /// </summary>
        /// <returns>System.Collections.Generic.IEnumerable</returns>
        public System.Collections.Generic.IEnumerable<System.String> GetPendingNames()
        {
            // Pending names are appended by Normalize in call order, with no sorting or duplicate
            // check.
            return pendingNames;
        }

        /// <summary>
        /// Gets the extra names
        /// </summary>
        /// <returns>System.Collections.Generic.IEnumerable</returns>
        public System.Collections.Generic.IEnumerable<System.String> GetExtraNames()
        {
            return extraNames;
        }

        /// <summary>
        /// Gets the groups
        /// </summary>
        /// <returns>System.Collections.Generic.IEnumerable</returns>
        public System.Collections.Generic.IEnumerable<IRecordSource2> GetGroups()
        {
            return groups;
        }

        /// <summary>
        /// Gets the terms
        /// </summary>
        /// <returns>System.Collections.Generic.IEnumerable</returns>
        public System.Collections.Generic.IEnumerable<IDescriptor> GetTerms()
        {
            return terms;
        }

        /// <summary>
        /// Gets the cursors
        /// </summary>
        /// <returns>System.Collections.Generic.IEnumerable</returns>
        public System.Collections.Generic.IEnumerable<IEntityCursor> GetItems()
        {
            return cursors;
        }

        /// <summary>
        /// Finds the cursor of a name, adding it when missing
        /// </summary>
        /// <param name="name">The name</param>
        /// <returns>IEntityCursor</returns>
        public IEntityCursor FindItem(System.String name)
        {
            // The name is interned first, so every cursor is built from the single stored string
            // instance for that name.
            var interned = Resolve(name);
            IEntityCursor cursor = new Program(this, IdentityFactory.Invoke(interned));
            // The new Program is only a probe here; BinarySearch places it by the cursor ordering
            // that keeps the cursors list sorted.
            var index = cursors.BinarySearch(cursor);
            if (index < EmbeddedData.ReadInt32(37840))
            {
                // On a miss, ~index is the insertion point List.BinarySearch encodes, so inserting
                // there keeps the cursors in order.
                cursors.Insert(~index, cursor);
            }
            else
            {
                // On a hit, the stored cursor replaces the probe, so repeated calls with equal
                // names return the same cursor object.
                cursor = cursors[index];
            }

            return cursor;
        }

        /// <summary>
        /// Interns a name
        /// </summary>
        /// <param name="name">The name</param>
        /// <returns>System.String</returns>
        public System.String Resolve(System.String name)
        {
            // Uses the default string comparer, which follows the current culture rather than the
            // database culture, so names is ordered by the current culture.
            var index = names.BinarySearch(name);
            if (index < EmbeddedData.ReadInt32(37844))
            {
                // A new name is inserted at its sorted position, and that same instance is
                // returned.
                names.Insert(~index, name);
            }
            else
            {
                // An equal name already stored is returned in place of the argument, so callers
                // share one instance per name.
                name = names[index];
            }

            return name;
        }

        /// <summary>
        /// Adds a pending name
        /// </summary>
        /// <param name="name">The name</param>
        /// <returns>System.String</returns>
        public System.String Normalize(System.String name)
        {
            // Unlike Resolve and Format, nothing is searched or shared here; the argument is
            // appended and returned unchanged, so the list can hold repeats.
            pendingNames.Add(name);
            return name;
        }

        /// <summary>
        /// Interns an extra name
        /// </summary>
        /// <param name="name">The name</param>
        /// <returns>System.String</returns>
        public System.String Format(System.String name)
        {
            // Works like Resolve but on extraNames, a separate sorted list, so the same text can
            // be interned in both lists independently.
            var index = extraNames.BinarySearch(name);
            if (index < EmbeddedData.ReadInt32(37848))
            {
                extraNames.Insert(~index, name);
            }
            else
            {
                name = extraNames[index];
            }

            return name;
        }

        /// <summary>
        /// Trims the lists and resets the cursors
        /// </summary>
        public void Reset()
        {
            // TrimExcess only releases unused capacity; no entries are removed from any list.
            names.TrimExcess();
            pendingNames.TrimExcess();
            extraNames.TrimExcess();
            groups.TrimExcess();
            terms.TrimExcess();
            cursors.TrimExcess();

            // Each cursor's own Reset runs after trimming; the cursors stay in the list.
            foreach (var cursor in cursors)
            {
                cursor.Reset();
            }
        }

        /// <summary>
        /// Creates a bound span
        /// </summary>
        /// <returns>BindPath</returns>
        public BindPath Schedule(System.Int64 start, System.Int64 end, System.Int64 step, System.Boolean inclusive)
        {
            // Only builds a new BoundSpan from the arguments; the index keeps no reference to it.
            return new BoundSpan(start, end, step, inclusive);
        }

        /// <summary>
        /// Finds a stored group equal to the given one
        /// </summary>
        /// <param name="group">The group</param>
        public IRecordSource2? Transform(IRecordSource2 group)
        {
            // A read-only lookup: the groups list is never changed, and null is returned when no
            // equal group is stored.
            int index = groups.BinarySearch(group);
            return index >= EmbeddedData.ReadInt32(37852) ? groups[index] : null;
        }

        /// <summary>
        /// Finds a stored term equal to the given one
        /// </summary>
        /// <param name="term">The term</param>
        public IDescriptor? Apply(IDescriptor term)
        {
            // Same as Transform but over terms; the argument serves only as a search probe.
            int index = terms.BinarySearch(term);
            return index >= EmbeddedData.ReadInt32(37856) ? terms[index] : null;
        }

        /// <summary>
        /// Finds a stored term by its name and value
        /// </summary>
        /// <param name="name">The name</param>
        /// <param name="value">The value</param>
        public IDescriptor? Apply(System.String name, System.String value)
        {
            // Builds a LocalizedEntry probe with the database culture, so the match follows the
            // same ordering used when terms were stored.
            return Apply(new LocalizedEntry(name, value, culture));
        }

        /// <summary>
        /// Finds a stored term by an identity
        /// </summary>
        /// <param name="id">The identity</param>
        public IDescriptor? Apply(BelteRia.Identity.ShortId id)
        {
            // The formatted identity is used as both name and value of the probe, so this finds
            // only terms stored with that identity text in both places.
            return Apply(new LocalizedEntry(IdFormatter.Invoke(id), IdFormatter.Invoke(id), culture));
        }

        /// <summary>
        /// Stores a group, merging it into an equal stored group
        /// </summary>
        /// <param name="group">The group</param>
        /// <returns>IRecordSource2</returns>
        public IRecordSource2 Wrap(IRecordSource2 group)
        {
            // Stores a new group, or merges it into an equal stored group; callers should keep the
            // returned instance, since the argument may be dropped.
            var stored = group;
            var index = groups.BinarySearch(stored);
            if (index < EmbeddedData.ReadInt32(37860))
            {
                groups.Insert(~index, stored);
            }
            else
            {
                stored = groups[index];
                // The stored group keeps its identity and position but takes the incoming group's
                // items, so a later Wrap replaces items rather than adding to them.
                stored.SetItems(group.GetItems());
            }

            return stored;
        }

        /// <summary>
        /// Stores a term, merging it into an equal stored term
        /// </summary>
        /// <param name="term">The term</param>
        /// <returns>IDescriptor</returns>
        public IDescriptor Unwrap(IDescriptor term)
        {
            // Works like Wrap but over terms: the stored term receives the items of the incoming
            // one, and the stored instance is returned.
            var stored = term;
            var index = terms.BinarySearch(term);
            if (index < EmbeddedData.ReadInt32(37864))
            {
                terms.Insert(~index, term);
            }
            else
            {
                stored = terms[index];
                // The stored term stays in place in the list, so its ordering in terms is
                // unaffected by the new items.
                stored.SetItems(term.Items());
            }

            return stored;
        }

        /// <summary>
        /// Creates a group
        /// </summary>
        /// <param name="name">The name</param>
        /// <param name="value">The value</param>
        /// <returns>IRecordSource2</returns>
        public IRecordSource2 Build(System.String name, System.String value)
        {
            // Creates the group with the database culture but does not store it; Wrap is what adds
            // it to groups.
            return new ElementVariant(name, value, culture);
        }

        /// <summary>
        /// Creates a term
        /// </summary>
        /// <param name="name">The name</param>
        /// <param name="value">The value</param>
        /// <returns>IDescriptor</returns>
        public IDescriptor Compose(System.String name, System.String value)
        {
            // Creates the term with the database culture but does not store it; Unwrap adds it to
            // terms.
            return new LocalizedEntry(name, value, culture);
        }

        /// <summary>
        /// Creates an element of a cursor
        /// </summary>
        /// <param name="cursor">The cursor</param>
        /// <param name="id">The identity text</param>
        /// <param name="name">The name</param>
        /// <returns>IElement</returns>
        public IElement Bind(IEntityCursor cursor, System.String id, System.String name)
        {
            // The identity text goes through IdentityFactory, the same path FindItem uses for
            // cursor identities.
            return new ProgramElement(cursor, IdentityFactory.Invoke(id), name);
        }

        /// <summary>
        /// Creates a field of an element
        /// </summary>
        /// <returns>IContractNode</returns>
        public IContractNode Connect(IElement element, BelteRia.Identity.ShortId id, System.String name, PhaseKind phase, BelteRia.Reference.Fusion fusion, BelteRia.Reference.Primitive primitive, BelteRia.Reference.Cardinality cardinality, OrphanKind orphan)
        {
            // Passes every argument through to FieldFactory.Create; the index keeps no state here.
            return FieldFactory.Create(element, id, name, phase, fusion, primitive, cardinality, orphan);
        }

        /// <summary>
        /// Creates an operation batch numbered with the next event number
        /// </summary>
        /// <param name="record">The transaction record</param>
        /// <param name="type">The operation type</param>
        /// <returns>IOperationBatch</returns>
        public IOperationBatch Operate(ITransactionRecord record, BelteRia.Reference.OperationType type)
        {
            // Numbering through Ticks gives each batch a distinct number that grows with each
            // call, even across threads.
            return new Record(Ticks(), record, type);
        }

        /// <summary>
        /// Rebuilds the label groups of the own cursor
        /// </summary>
        public void Flush()
        {
            // Finds the own cursor by scanning every cursor and comparing Keys with the base
            // identity.
            IEntityCursor? own = EmptyCursor.Value;
            foreach (var cursor in cursors)
            {
                BelteRia.Identity.ShortId cursorId = cursor.GetId();
                long key = cursorId.Key;
                BelteRia.Identity.ShortId ownId = GetIdentity();
                // The scan does not stop at the first match, so if several cursors share the Key,
                // the last one in list order is used.
                if (key == ownId.Key)
                {
                    own = cursor;
                }
            }

            // When no cursor was assigned and own is null, the own groups are left unchanged.
            if (own == null)
            {
                return;
            }

            NameGroup group = default;
            object sync = ownGroupsLock;
            // Monitor.Enter sets lockTaken only once the lock is held, so the finally block
            // releases the lock only if it was actually acquired.
            var lockTaken = EmbeddedData.ReadInt32(37868) != 0;
            try
            {
                System.Threading.Monitor.Enter(sync, ref lockTaken);
                // The first pass only totals child counts, so the source list and result array can
                // be sized before the sources are gathered.
                var count = EmbeddedData.ReadInt32(37872);
                foreach (IElement element in own.GetItems())
                {
                    foreach (IContractNode node in element.GetFields())
                    {
                        count += node.GetChildCount();
                    }
                }

                // The second pass must walk the same elements and fields as the count pass, or the
                // list outgrows its capacity and the array built next may be too small.
                var sources = new System.Collections.Generic.List<IRecordSource>(count + EmbeddedData.ReadInt32(37876));
                foreach (IElement element in own.GetItems())
                {
                    foreach (IContractNode node in element.GetFields())
                    {
                        foreach (IRecordSource source in node.GetChildren())
                        {
                            sources.Add(source);
                        }
                    }
                }

                // Sorting brings sources with equal labels next to each other, which the
                // single-pass grouping below depends on.
                sources.Sort(new CultureComparer2(Culture(), IsReadOnly()));
                // The array is sized from the source count, since there can be at most one group
                // per source; it is cut down to the groups actually made after the loop.
                var result = NameGroupArray.Create(count + EmbeddedData.ReadInt32(37880));
                var label = PrimitiveMessage.Value;
                NameGroupDefault.Reset(ref group);
                var index = EmbeddedData.ReadInt32(37884);
                foreach (IRecordSource source in sources)
                {
                    // The ignoreCase argument comes from the read-only flag, so whether labels
                    // "Ab" and "ab" form one group or two depends on that flag, as in the sort.
                    if (string.Compare(source.GetLabel(), label, (IsReadOnly() ? 1 : 0) == EmbeddedData.ReadInt32(37888), Culture()) != 0)
                    {
                        label = source.GetLabel();
                        group = new NameGroup(source);
                        result[index] = group;
                        index += EmbeddedData.ReadInt32(37892);
                    }
                    else
                    {
                        // A source whose label equals the previous one joins the current group
                        // instead of starting a new one.
                        group.AddChild(source);
                    }
                }

                sources.Clear();
                // Cuts the array to the number of groups written, dropping the unused slots at the
                // end.
                System.Array.Resize(ref result, index);
                // A new list is assigned instead of the old one being changed; Search reads the
                // field without this lock, so it sees whichever list was assigned last.
                ownGroups = new System.Collections.Generic.List<NameGroup>(result);
            }
            finally
            {
                // The lock is released even when a cursor, comparer or group call throws partway
                // through the rebuild.
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(sync);
                }
            }
        }

        /// <summary>
        /// Rebuilds the label groups of the other cursors
        /// </summary>
        public void Clear()
        {
            // Rebuilds the other cursors' groups the same way Flush builds the own groups, but
            // from every cursor whose Key differs from the base identity, using the enabled flag
            // for ordering and case.
            object sync = otherGroupsLock;
            var lockTaken = EmbeddedData.ReadInt32(37896) != 0;
            NameGroup group = default;
            try
            {
                System.Threading.Monitor.Enter(sync, ref lockTaken);
                var count = EmbeddedData.ReadInt32(37900);
                // The count pass and the gather pass below both skip the own cursor by Key, so the
                // size taken here matches the number of sources gathered.
                foreach (IEntityCursor cursor in cursors)
                {
                    BelteRia.Identity.ShortId cursorId = cursor.GetId();
                    long key = cursorId.Key;
                    BelteRia.Identity.ShortId ownId = GetIdentity();
                    if (key != ownId.Key)
                    {
                        foreach (IElement element in cursor.GetItems())
                        {
                            foreach (IContractNode node in element.GetFields())
                            {
                                count += node.GetChildCount();
                            }
                        }
                    }
                }

                var sources = new System.Collections.Generic.List<IRecordSource>(count + EmbeddedData.ReadInt32(37904));
                // Sources of all other cursors are pooled, so equal labels from different cursors
                // end up in one group.
                foreach (IEntityCursor cursor in cursors)
                {
                    BelteRia.Identity.ShortId cursorId = cursor.GetId();
                    long key = cursorId.Key;
                    BelteRia.Identity.ShortId ownId = GetIdentity();
                    if (key != ownId.Key)
                    {
                        foreach (IElement element in cursor.GetItems())
                        {
                            foreach (IContractNode node in element.GetFields())
                            {
                                foreach (IRecordSource source in node.GetChildren())
                                {
                                    sources.Add(source);
                                }
                            }
                        }
                    }
                }

                // The enabled flag sets the sort order here and case handling in the comparison
                // below, matching the comparer Search uses for otherGroups.
                sources.Sort(new CultureComparer2(Culture(), IsEnabled()));
                var result = NameGroupArray.Create(count + EmbeddedData.ReadInt32(37908));
                var label = PrimitiveMessage.Value;
                NameGroupDefault.Reset(ref group);
                var index = EmbeddedData.ReadInt32(37912);
                foreach (IRecordSource source in sources)
                {
                    // The same case rule as the sort, so equal-comparing labels always end up next
                    // to each other and in one group.
                    if (string.Compare(source.GetLabel(), label, (IsEnabled() ? 1 : 0) == EmbeddedData.ReadInt32(37916), Culture()) != 0)
                    {
                        label = source.GetLabel();
                        group = new NameGroup(source);
                        result[index] = group;
                        index += EmbeddedData.ReadInt32(37920);
                    }
                    else
                    {
                        group.AddChild(source);
                    }
                }

                sources.Clear();
                System.Array.Resize(ref result, index);
                // The old list is replaced as a whole, as in Flush, while the lock is still held.
                otherGroups = new System.Collections.Generic.List<NameGroup>(result);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(sync);
                }
            }
        }

        /// <summary>
        /// Merges record sources into the label groups of the other cursors
        /// </summary>
        /// <param name="sources">The record sources</param>
        public void Clear(System.Collections.Generic.IEnumerable<IRecordSource> sources)
        {
            // Merges new sources into the existing other groups without rescanning every cursor.
            object sync = otherGroupsLock;
            var lockTaken = EmbeddedData.ReadInt32(37924) != 0;
            NameGroup group = default;
            try
            {
                System.Threading.Monitor.Enter(sync, ref lockTaken);
                // Works on a copy of the list, so otherGroups keeps its old contents until the
                // final assignment.
                var merged = new System.Collections.Generic.List<NameGroup>(otherGroups);
                var sorted = new System.Collections.Generic.List<IRecordSource>(sources);
                // Sorting the incoming sources groups equal labels together, so each label is
                // looked up only once.
                sorted.Sort(new CultureComparer2(Culture(), IsEnabled()));
                var added = NameGroupArray.Create(sorted.Count);
                var label = PrimitiveMessage.Value;
                NameGroupDefault.Reset(ref group);
                var index = EmbeddedData.ReadInt32(37928);
                foreach (IRecordSource source in sorted)
                {
                    if (string.Compare(source.GetLabel(), label, (IsEnabled() ? 1 : 0) == EmbeddedData.ReadInt32(37932), Culture()) != 0)
                    {
                        label = source.GetLabel();
                        var candidate = new NameGroup(source);
                        // The first source of each new label probes the copied groups to find out
                        // whether that label already has a group.
                        var found = merged.BinarySearch(candidate, new CultureNameComparer(Culture(), IsEnabled()));
                        if (found >= EmbeddedData.ReadInt32(37936))
                        {
                            group = merged[found];
                            // An existing group is changed in place; the copy shares the group
                            // objects, so the added child also appears in the list readers
                            // currently hold.
                            group.AddChild(source);
                        }
                        else
                        {
                            // A label with no existing group gets a new group, which the following
                            // same-label sources then join.
                            added[index] = candidate;
                            index += EmbeddedData.ReadInt32(37940);
                            group = candidate;
                        }
                    }
                    else
                    {
                        // Later sources with the same label join whichever group was chosen for
                        // their label, existing or new.
                        group.AddChild(source);
                    }
                }

                sorted.Clear();
                System.Array.Resize(ref added, index);
                // New groups are appended at the end, so the list is sorted again by
                // CultureNameComparer to restore the order Search depends on.
                merged.AddRange(added);
                merged.Sort(new CultureNameComparer(Culture(), IsEnabled()));
                merged.TrimExcess();
                // TrimExcess and the copy here leave otherGroups with no unused capacity.
                otherGroups = new System.Collections.Generic.List<NameGroup>(merged);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(sync);
                }
            }
        }

        /// <summary>
        /// Occurs when the base changes
        /// </summary>
        public event System.EventHandler<ApplianceChangeArgs>? Changed;

        /// <summary>
        /// Gets the meta revisions
        /// </summary>
        /// <returns>System.Collections.Generic.IEnumerable</returns>
        public System.Collections.Generic.IEnumerable<IRevisionedProgram> GetAll()
        {
            // Meta revisions tie a revision to a program identity; Remove with an identity fills
            // this list.
            return metaRevisions;
        }

        /// <summary>
        /// Gets the revisions
        /// </summary>
        /// <returns>System.Collections.Generic.IEnumerable</returns>
        public System.Collections.Generic.IEnumerable<ITransactionRecord> GetRevisions()
        {
            return revisions;
        }

        /// <summary>
        /// Finds the revision of a program in effect at a time
        /// </summary>
        /// <param name="time">The time</param>
        /// <param name="id">The program identity</param>
        public ITransactionRecord? CreateRevision(System.DateTime time, BelteRia.Identity.ShortId id)
        {
            // Gathers the revisions of the given program from the meta revisions, then looks up
            // the time among them as the time-only overload does.
            var matches = new System.Collections.Generic.List<ITransactionRecord>();
            foreach (IRevisionedProgram program in metaRevisions)
            {
                BelteRia.Identity.ShortId programId = RevisionedProgramProgramId.Get(program);
                // Each program identity is compared with ShortIdCompareTo.Compare, and only exact
                // matches, where it returns 0, are kept.
                if (ShortIdCompareTo.Compare(ref programId, id) == 0)
                {
                    matches.Add(MetaRevisionConverter.Get(program));
                }
            }

            // The matches are gathered in meta-revision order, so they are sorted by time with
            // RevisionComparer before the check and the binary search.
            matches.Sort(new RevisionComparer());

            // Returns null when the program has no revisions, or when DateCompare holds for the
            // checked entry against the time; that entry is read after the matches are sorted.
            if (matches.Count == 0 || DateCompare.Invoke(TransactionRecordConsensusTime.Get(matches[EmbeddedData.ReadInt32(37944)]), time))
            {
                return null;
            }
            var probe = new Revision(time);
            var index = matches.BinarySearch(probe, new RevisionComparer());
            // An exact hit on the time is used directly; on a miss, the index is moved back from
            // the insertion point ~index, picking an entry earlier in time order.
            index = index >= EmbeddedData.ReadInt32(37948) ? index : ~index - EmbeddedData.ReadInt32(37952);
            return matches[index];
        }

        /// <summary>
        /// Finds the revision in effect at a time
        /// </summary>
        /// <param name="time">The time</param>
        public ITransactionRecord? CreateRevision(System.DateTime time)
        {
            // Returns null when no revision is stored, or when DateCompare holds for the checked
            // entry of the time-sorted list against the time.
            if (revisionsByTime.Count == 0 || DateCompare.Invoke(TransactionRecordConsensusTime.Get(revisionsByTime[EmbeddedData.ReadInt32(37956)]), time))
            {
                return null;
            }

            var probe = new Revision(time);
            // revisionsByTime is kept in RevisionComparer order by Remove, so it can be searched
            // here directly without sorting.
            var index = revisionsByTime.BinarySearch(probe, new RevisionComparer());
            index = index >= EmbeddedData.ReadInt32(37960) ? index : ~index - EmbeddedData.ReadInt32(37964);
            return revisionsByTime[index];
        }

        /// <summary>
        /// Stores a revision and its meta revision for a program
        /// </summary>
        /// <param name="record">The revision</param>
        /// <param name="id">The program identity</param>
        public void Remove(ITransactionRecord record, BelteRia.Identity.ShortId id)
        {
            // The revision is stored first, so it is also found by the time-only overload and by
            // GetRevisions.
            Remove(record);
            var meta = new MetaRevision(record, id);
            // A meta revision equal to one already stored is not added again, so repeated calls
            // with the same record and identity leave one entry.
            var index = metaRevisions.BinarySearch(meta);
            if (index < EmbeddedData.ReadInt32(37968))
            {
                metaRevisions.Insert(~index, meta);
            }
        }

        /// <summary>
        /// Stores a revision
        /// </summary>
        /// <param name="record">The revision</param>
        public void Remove(ITransactionRecord record)
        {
            // The revision goes into two lists: revisions in its default order, and
            // revisionsByTime in RevisionComparer order.
            var index = revisions.BinarySearch(record);
            if (index < EmbeddedData.ReadInt32(37972))
            {
                revisions.Insert(~index, record);
            }

            // Each list has its own duplicate check, so a record already in one list is still
            // added to the other if that one lacks it.
            index = revisionsByTime.BinarySearch(record, new RevisionComparer());
            if (index < EmbeddedData.ReadInt32(37976))
            {
                revisionsByTime.Insert(~index, record);
            }
        }

        /// <summary>
        /// Finds the record sources with a label
        /// </summary>
        /// <param name="label">The label</param>
        /// <param name="own">Whether to search the groups of the own cursor</param>
        /// <returns>System.Collections.Generic.IEnumerable</returns>
        public System.Collections.Generic.IEnumerable<IRecordSource> Search(System.String label, System.Boolean own = false)
        {
            // Picks the own or the other groups; the list reference is read once, so a rebuild
            // that runs during the search does not change the list being searched.
            System.Collections.Generic.List<NameGroup> list = own ? ownGroups : otherGroups;
            // The flag matches the one used when that list was built, readOnly for own and enabled
            // for others, so the comparer and the list order agree.
            var comparer = new CultureNameComparer(Culture(), own ? readOnly : enabled);
            // The probe group wraps only the label, so the search matches groups by label alone.
            var probe = new NameGroup(new RecordIndex2<System.String>(label));
            var index = list.BinarySearch(probe, comparer);
            if (index < EmbeddedData.ReadInt32(37980))
            {
                // On a miss, an array from RecordSourceArray.Create is returned instead of null,
                // so callers can always enumerate the result.
                System.Collections.Generic.IEnumerable<IRecordSource> empty = RecordSourceArray.Create(EmbeddedData.ReadInt32(37984));
                return empty;
            }

            // Returns the group's own children rather than a copy.
            return list[index].GetChildren();
        }

        /// <summary>
        /// Finds the record sources whose label matches a pattern, up to a page
        /// </summary>
        /// <param name="pattern">The pattern</param>
        /// <param name="own">Whether to search the groups of the own cursor</param>
        /// <param name="page">The page</param>
        /// <returns>System.Collections.Generic.IEnumerable</returns>
        public System.Collections.Generic.IEnumerable<IRecordSource> SearchPaged(System.String pattern, System.Boolean own = false, System.Int32 page = 1)
        {
            // The limit grows with page and no earlier results are skipped, so a higher page
            // returns the earlier pages' matches too.
            var limit = page * EmbeddedData.ReadInt32(37988);
            System.Collections.Generic.List<NameGroup> list = own ? ownGroups : otherGroups;
            var result = new System.Collections.Generic.List<IRecordSource>();
            // The pattern is compiled on every call; a pattern that is not valid regex syntax
            // throws ArgumentException, and a match that runs past the timeout throws
            // RegexMatchTimeoutException.
            var regex = new System.Text.RegularExpressions.Regex(pattern, (System.Text.RegularExpressions.RegexOptions) EmbeddedData.ReadInt32(37992), new System.TimeSpan(EmbeddedData.ReadInt32(37996), EmbeddedData.ReadInt32(38000), EmbeddedData.ReadInt32(38004)));
            foreach (NameGroup group in list)
            {
                // Each group is tested by its tag, and a match adds all of its children at once.
                if (regex.IsMatch(group.GetTag()))
                {
                    result.AddRange(group.GetChildren());
                }

                // The limit is checked only after a whole group is added, so the result can exceed
                // it; with a limit of 10 and matching groups of 6 and 7 children, 13 sources come
                // back.
                if (result.Count >= limit)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Raises the <see cref="Changed" /> event
        /// </summary>
        /// <param name="args">The change arguments</param>
        public void RaiseChanged(ApplianceChangeArgs args)
        {
            // Copying the delegate first means a handler that unsubscribes between the null check
            // and the call cannot cause a null call.
            var handler = Changed;
            if (handler == null)
            {
                return;
            }

            // Handlers run on the caller's thread, in subscription order, and an exception from
            // one stops the ones after it.
            handler(this, args);
        }
    }
}
