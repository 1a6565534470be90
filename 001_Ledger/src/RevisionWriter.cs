/*
 * Applies one transaction revision to a staging ledger. Process first builds a symbol table from
 * the revision's legend, with namespaces rewritten through the Children masks. It then walks each
 * row change. A row whose first cell carries its level-0 symbol's marker goes to Structured, which
 * gathers structural attributes and registers a new structure. Every other row goes to Content,
 * which resolves each cell to a field provider and dispatches on the row's operation type to
 * Insert, Append, EnsureKey or Version. Per-origin counters sized by ProcessDestination count
 * written entries, and Batch then sorts full origins in parallel, all under _batchLock.
 */
using System.Globalization;
using System.Collections.ObjectModel;
using BelteRia.Identity;
using BelteRia.Reference;
using BelteRia.Appliance.Interfaces;
using BelteRia.Protocol.Interfaces;

namespace Ledger
{
    public sealed partial class RevisionWriter : IDependencyNode
    {
        private static string _actualOperationType;
        private static string _workingOperationType;
        /// <summary>
        /// Set only by the constructor that takes a program id; when true, Structured writes
        /// OverrideId in place of any program-key value.
        /// </summary>
        private readonly bool _for_staging;
        /// <summary>
        /// Namespace routes (From to To) used both to remap legend symbols and to replace masked
        /// cell values; the Children setter validates them before they are stored here.
        /// </summary>
        private ICollection<IRoute>? _for_masks;
        /// <summary>
        /// Supplies the Legend, Changes, Extents and TransactionId that Process reads; while it is
        /// null, or has no Changes, Process returns early without writing.
        /// </summary>
        private IResourceSource? _for_revision;
        /// <summary>
        /// Zero turns batching off, so the counters are never touched and Batch returns at once; as
        /// a byte the size is at most 255.
        /// </summary>
        private readonly byte _for_batch; // parallel batches of this size
        /// <summary>
        /// Captured from the planner's read-only state at the start of each Process and passed as
        /// the discovery sensitivity when Content looks up a structure it has not seen.
        /// </summary>
        private bool _for_discovery;
        private readonly IDeployable _runStage;
        private readonly ShortId _overrideId;
        /// <summary>
        /// Set before any work in Process, so a second call returns early even if the first one
        /// threw; only the Owner setter reassigns it.
        /// </summary>
        private bool _hasDml;
        /// <summary>
        /// Kept in BinarySearch order by AddStructure; FindStructure depends on that order, and
        /// ProcessLegend empties it at the start of every Process.
        /// </summary>
        private readonly List<IFieldProvider> _subjectsTest = [];
        /// <summary>
        /// Legend key to descriptor, rebuilt by ProcessLegend on every Process; a cell whose key is
        /// not in the legend makes GetSymbolic throw.
        /// </summary>
        private readonly IDictionary<int, IKeyDescriptor> _symbols = new Dictionary<int, IKeyDescriptor>();
        /// <summary>
        /// Gathers the records returned by GetOrAddChild on the non-masked path; no method here
        /// clears it, so it grows across calls and is what Intersects exposes.
        /// </summary>
        private readonly ICollection<IRecordSource> _workingInserts = new Collection<IRecordSource>();
        /// <summary>
        /// One counter per origin, with origin n stored at index n - 1; reallocated by
        /// ProcessDestination, so counts never carry over between calls to Process.
        /// </summary>
        private ICounted[] _workingBatches = [];
        private readonly object _batchLock = new();
        private readonly Collection<ShortId> _watchers = [];
        /// <summary>
        /// A null stage throws at once; the revision and batch size may be supplied here or set
        /// later, the revision through Owner.
        /// </summary>
        public RevisionWriter(IDeployable aStage, IResourceSource? aRevision = null, byte eBatchSize = 0)
        {
            _runStage = aStage ?? throw new ArgumentException("Writer Stage is required");
            _for_revision = aRevision;
            _for_batch = eBatchSize;
        }
        public RevisionWriter(IDeployable aStage, ShortId programId, IResourceSource? aRevision = null, byte eBatchSize = 0) : this(aStage, aRevision, eBatchSize)
        {
            // The staging behaviour is taken from an embedded flag rather than from any argument,
            // and applies only to writers built with a program id.
            _for_staging = EmbeddedData.ReadInt32(39744) != 0;
            _overrideId = programId;
        }
        /// <summary>
        /// Returns whether the revision was written. Early exits return embedded flags instead: one
        /// when no revision or changes are present, another when this writer already processed its
        /// revision. Any exception from the work, including a bad transaction id, is rethrown
        /// wrapped with the count of content rows handled so far.
        /// </summary>
        public bool Process(ITransactionRecord revision)
        {
            int process_instance = 0;
            // Guarantees a non-null mask collection before ProcessLegend runs; the assignment goes
            // through the Children setter, and an empty collection passes its checks.
            Children ??= new Collection<IRoute>();
            IEnumerable<IRowChange>? legend = _for_revision == null ? null : _for_revision.Instances;
            if (legend == null)
            {
                return EmbeddedData.ReadInt32(39248) != 0;
            }
            if (_hasDml)
            {
                return EmbeddedData.ReadInt32(39252) != 0;
            }
            try
            {
                // Set before the lock is taken, so a failed run still leaves the writer marked as
                // processed.
                _hasDml = true;
                lock (_batchLock)
                {
                    // Must run first: every later step resolves cell keys through GetSymbolic,
                    // which reads the table built here.
                    ProcessLegend();
                    // Sizes the per-origin counters from Extents[0] before any Insert, Append or
                    // Version can index into them.
                    ProcessDestination();
                    // An unparsable TransactionId aborts before any row is written; the outer
                    // catch wraps this exception too.
                    if (!ShortId.TryParse(_for_revision!.TransferId, out ShortId target))
                    {
                        throw new Exception($"Writer Data.TransferId '{_for_revision.TransferId}' not valid");
                    }
                    ShortId dcmTxId = ShortId.Empty;
                    bool drop = EmbeddedData.ReadInt32(39268) != 0;
                    _for_discovery = this.GetWorker().Planner().IsReadOnly();
                    // Rows are handled strictly in revision order, so a structure registered by an
                    // earlier structural row can be found by FindStructure for a later content
                    // row.
                    foreach (IRowChange instance in _for_revision.Instances)
                    {
                        drop = EmbeddedData.ReadInt32(39272) != 0;
                        using IEnumerator<IKeyValueEntry> cells = instance.Cells.GetEnumerator();
                        // A row with no cells is skipped and is not counted in process_instance.
                        if (!cells.MoveNext())
                        {
                            continue;
                        }
                        IKeyValueEntry create = cells.Current;
                        if (create == null)
                        {
                            throw new Exception("Cell not found at expected location");
                        }
                        IKeyDescriptor create_instance = GetSymbolic(create.Key);
                        // A first cell whose symbol sits at a nonzero level marks an ordinary
                        // content row, whatever its value.
                        if (create_instance.Symbol.Ordinal != 0)
                        {
                            Content(revision, instance);
                            continue;
                        }
                        // A level-0 first cell whose value equals the symbol's marker makes a
                        // structural row. When several occur, dcmTxId keeps the id from the last
                        // one, and that id is passed to the planner's Remove.
                        if (string.Equals(create_instance.Masked, create.Value))
                        {
                            dcmTxId = Structured(revision, create_instance.Symbol, instance);
                            if (!HasMeta)
                            {
                                HasMeta = true;
                            }
                            continue;
                        }
                        Content(revision, instance);
                        // Counts only level-0 content rows; level-nonzero rows handled above are
                        // not counted, so the number in the error message can lag behind the row
                        // that failed.
                        process_instance++;
                    }
                    // Runs once after all rows, so counters reflect the whole revision before any
                    // origin is judged full.
                    Batch(revision);
                    // A run that met structural or MetaBase data removes the revision together
                    // with the last structural id; otherwise removal depends on the value drop
                    // held after the last row.
                    if (HasMeta)
                    {
                        this.GetWorker().Planner().Remove(revision, dcmTxId);
                    }
                    else if (drop)
                    {
                        this.GetWorker().Planner().Remove(revision);
                    }
                    // Reset inside the lock, so HasMeta describes only the run in progress.
                    HasMeta = EmbeddedData.ReadInt32(39284) != 0;
                }
            }
            catch (Exception ex)
            {
                HasMeta = EmbeddedData.ReadInt32(39284) != 0;
                throw new Exception($"Process threw inner exception on instance {process_instance}", ex);
            }
            // Clears the collection object that was passed to Children, since the setter stores
            // that reference itself, so a caller's own collection is emptied too.
            this._for_masks?.Clear();
            return this._hasDml;
        }
        public IDeployable Stage => _runStage;
        public IResourceSource? Owner
        {
            get => _for_revision;
            set
            {
                _for_revision = value;
                // Assigning a revision reassigns _hasDml from an embedded flag, which is what lets
                // Process run again on this writer.
                _hasDml = EmbeddedData.ReadInt32(39296) != 0;
            }
        }
        public ShortId OverrideId => _overrideId;

        /// <summary>
        /// Set when a structural row or a MetaBase namespace is met during Process, and reset at
        /// the end of each Process.
        /// </summary>
        public bool HasMeta { get; private set; } = false;

        public ICollection<IRoute>? Children
        {
            get => _for_masks;
            // Every route is checked before any is stored, so one bad route rejects the whole
            // collection and leaves the previous masks in place.
            set
            {
                if (value == null)
                {
                    _for_masks = null;
                    return;
                }
                foreach (IRoute mask in value)
                {
                    // Uses the single-argument StartsWith, which compares with the current
                    // culture.
                    if (mask.From.StartsWith("LinearDb.MetaBase."))
                    {
                        throw new Exception($"Cannot mask LinearDb.MetaBase entries '{mask.From}");
                    }
                    if (mask.To.StartsWith("LinearDb.MetaBase."))
                    {
                        throw new Exception($"Cannot mask LinearDb.MetaBase entries '{mask.To}");
                    }
                }
                _for_masks = value;
            }
        }
        public IEnumerable<ShortId> ChildIds => _watchers;

        public void CacheMeta()
        {
            this.GetWorker().Planner().Flush();
        }
        public void CacheContent()
        {
            this.GetWorker().Planner().Clear();
        }
        /// <summary>
        /// Returns the live collection, so later calls to Process keep adding to what a caller
        /// holds.
        /// </summary>
        public IEnumerable<IRecordSource> Intersects()
        {
            return _workingInserts;
        }
        /// <summary>
        /// Requires exactly one field for the variant. For example, a variant that matches two
        /// fields throws with "2 matches found", and an unknown variant throws before any count is
        /// taken.
        /// </summary>
        public IContractNode Retrieve(string variant, string comparison)
        {
            IDescriptor? descriptor = this.GetWorker().Planner().Apply(variant, comparison);
            if (descriptor == null)
            {
                throw new ApplicationException($"Field Variant '{variant}' not recognized");
            }
            List<IContractNode> fields = new(descriptor.Items());
            if (fields.Count == 0)
            {
                throw new ApplicationException($"Field Variant '{variant}' is empty");
            }
            if (fields.Count > 1)
            {
                throw new ApplicationException($"Field Variant '{variant}' is ambiguous, {fields.Count} matches found");
            }
            return fields[0];
        }
        public string Comparison(ShortId programId, string @namespace)
        {
            // Builds a throwaway Subject from two fresh random ShortIds and returns only its
            // Variant string.
            return new Subject(programId, ShortId.CreateRandom(), @namespace, ShortId.CreateRandom(), this.GetWorker().Planner().IsReadOnly(), EmbeddedData.ReadInt32(39316)).ToVariance((ToggleState)EmbeddedData.ReadInt32(39320)).Variant;
        }
        /// <summary>
        /// Builds the symbol table. A symbol is kept unchanged when it has a blank namespace and a
        /// positive level, or when no masks are set. Otherwise any mask whose To equals the
        /// namespace, compared ordinally, throws, and the first mask whose From matches the
        /// namespace ignoring case remaps the symbol through Remap. With the mask From "A.B" To
        /// "X.Y", namespace "a.b" becomes "X.Y", while namespace "X.Y" throws. A repeated legend
        /// key throws from Dictionary.Add.
        /// </summary>
        private void ProcessLegend()
        {
            this._symbols.Clear();
            this._subjectsTest.Clear();
            if (this._for_revision == null)
            {
                return;
            }
            foreach (IOrdinalEntry symbol in this._for_revision.Legend)
                if ((String.IsNullOrWhiteSpace(symbol.Subject) && symbol.Ordinal > 0) || this._for_masks == null || this._for_masks.Count == 0)
            {
                // The descriptor always keeps the original namespace as its second argument, even
                // when the symbol itself is remapped.
                _symbols.Add(symbol.Key, (IKeyDescriptor)new AttributeKey(symbol, symbol.Subject));
            }
            else
            {
                if (_for_masks != null)
                {
                    foreach (IRoute mask in _for_masks)
                    {
                        if (string.Equals(mask.To, symbol.Subject)){
                            throw new Exception($"Subject and Mask.To are same for Mask '{symbol.Subject}");
                        }
                    }
                    bool found = false;
                    foreach (IRoute mask in _for_masks)
                    {
                        if (string.Equals(mask.From, symbol.Subject, StringComparison.OrdinalIgnoreCase))
                        {
                            found = true;
                            _symbols.Add(symbol.Key, (IKeyDescriptor)new AttributeKey(_for_revision.Transform(symbol, mask.To), symbol.Subject));
                            break;
                        }
                    }
                    if (!found)
                    {
                        _symbols.Add(symbol.Key, (IKeyDescriptor)new AttributeKey(symbol, symbol.Subject));
                    }
                }
            }
        }
        private void ProcessDestination()
        {
            // Origins run from 1 to Extents[0]. With batching on, an origin outside that range
            // makes the counter lookup in Insert, Append or Version throw.
            int cacheScope = _for_revision == null ? 0 : _for_revision.Stats[0];
            _workingBatches = new ICounted[cacheScope];
            for (int x = 0; x < _workingBatches.Length; x++)
            {
                _workingBatches[x] = new Counter();
            }
        }
        private IFieldProvider Cache(ShortId programId, ShortId elementId, IOrdinalEntry symbol, OperationType operationType)
        {
            throw new NotSupportedException("Called from Content to create on the fly structures");
        }
        /// <summary>
        /// The first cell only marks the row and is skipped. Every following cell is written into a
        /// MetaAttribute under its symbol's namespace, after the row's OperationType. An attribute
        /// set that is not a structure is either incomplete, which throws its Error, or handled as
        /// a content row. A structure already in the sorted list is tolerated only under a
        /// LinearDb.MetaBase. namespace and throws otherwise; a new one goes to CreateStructure.
        /// The structural Id is returned on every path that does not throw.
        /// </summary>
        private ShortId Structured(ITransactionRecord revision, IOrdinalEntry create, IRowChange instance)
        {
            IStructural structural = new MetaAttribute();
            structural.Write("OperationType", instance.Operation);
            bool value_found = false;
            foreach (IKeyValueEntry structure in instance.Cells)
            {
                if (!value_found)
                {
                    value_found = true;
                    continue;
                }
                IKeyDescriptor variance = GetSymbolic(structure.Key);
                string value;
                // In staging mode, program keys take OverrideId in invariant culture. All other
                // cells, staged or not, take their masked or raw value alike.
                if (this._for_staging)
                {
                    if (variance.IsProgramId)
                    {
                        value = OverrideId.ToString(CultureInfo.InvariantCulture);
                    }
                    else if (!variance.IsAttributeKey)
                    {
                        value = structure.Value;
                    }
                    else
                    {
                        value = MaskedValue(structure.Value);
                    }
                }
                else
                {
                    value = variance.IsAttributeKey ? MaskedValue(structure.Value) : structure.Value;
                }
                bool done = structural.Write(variance.Symbol.Subject, value);
            }
            if (!structural.IsStructure)
            {
                if (!structural.IsComplete)
                {
                    throw new Exception(structural.Error);
                }
                Content(revision, instance);
                return structural.Id;
            }
            if (FindStructure(new OrderedKey(create)) != null)
            {
                // The StringComparison mode for this prefix test comes from an embedded flag.
                if (create.Subject.StartsWith("LinearDb.MetaBase.", (StringComparison)EmbeddedData.ReadInt32(39456)))
                {
                    return structural.Id;
                }
                throw new Exception($"Duplicate Structural instruction detected for '{create.Subject}'");
            }
            CreateStructure(structural.Id, structural.ParentId, create, structural.Name, structural.Caption, structural.Kind, structural.Length, structural.Version, structural.Cursor, structural.Route);
            return structural.Id;
        }
        /// <summary>
        /// Resolves every cell to a field provider and gathers provider and value pairs in a
        /// RecordIndex, then applies the row's operation. Providers come from the sorted list when
        /// already known; otherwise they are found through the planners and added, so each
        /// structure is looked up only once per run. Failures while resolving are wrapped with the
        /// index of the failing cell and then wrapped again by Process.
        /// </summary>
        private void Content(ITransactionRecord revision, IRowChange instance)
        {
            RecordIndex insert = new RecordIndex();
            int actual = 0;
            try
            {
                foreach (IKeyValueEntry structure in instance.Cells)
                {
                    IKeyDescriptor variance = GetSymbolic(structure.Key);
                    IFieldProvider? content = FindStructure(new OrderedKey(variance.Symbol));
                    if (content == null)
                    {
                        // A MetaBase namespace met only during content resolution still marks the
                        // run as meta, which changes how Process removes the revision afterwards.
                        if (!HasMeta)
                        {
                            if (variance.Symbol.Subject.StartsWith("LinearDb.MetaBase."))
                            {
                                HasMeta = true;
                            }
                        }
                        IVariance orange = new Subject(IdentityFactory.Create("EXCLUDED"), ShortId.CreateRandom(), variance.Symbol.Subject, ShortId.CreateRandom(), _for_discovery, EmbeddedData.ReadInt32(39468)).ToVariance((ToggleState)EmbeddedData.ReadInt32(39472));
                        // The default planner is tried first. Each planner in Planners is then
                        // tried in turn, but the descriptor is always composed by the default
                        // planner, and the first non-null result wins.
                        IDescriptor? mauve = this.GetWorker().Planner().Apply(this.GetWorker().Planner().Compose(orange.Subject, orange.Variant));
                        if (mauve == null)
                        {
                            foreach (IQueryPlanner space in this.GetWorker().Planners())
                            {
                                mauve = space.Apply(this.GetWorker().Planner().Compose(orange.Subject, orange.Variant));
                                if(mauve != null)
                                {
                                    break;
                                }
                            }
                        }
                        if(mauve == null)
                        {
                            throw new Exception($"Writer.Content Structure '{variance.Symbol.Subject}' not found with discovery sensitivity of {_for_discovery}");
                        }
                        // An ambiguous subject throws; a single match supplies the field, and
                        // values[0] is used.
                        if (mauve.Count() > 1)
                        {
                            throw new Exception($"Writer.Content Ambiguous Subject encountered '{variance.Symbol.Subject}'");
                        }
                        List<IContractNode> values = new(mauve.Items());
                        OrderedKey key = new OrderedKey(variance.Symbol);
                        key.Field = values[0];
                        content = key;
                        // Registering the new key lets later cells and rows find it through
                        // FindStructure instead of querying the planners again.
                        AddStructure(content);
                    }
                    // A masked cell's value is passed through MaskedValue and rewrapped with Mask,
                    // but only when a revision is present; otherwise the cell goes in as it is.
                    insert.Resolve(content, variance.IsAttributeKey ? this._for_revision == null ? structure : _for_revision.Transform(structure, this.MaskedValue(structure.Value)) : structure);
                    actual++;
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"Content threw inner exception on instance cell {actual}", ex);
            }
            // Parsed outside the try, so an unknown operation name throws from Enum.Parse without
            // the cell index, though Process still wraps it.
            OperationType operationType = Operation(instance.Operation);
            switch (operationType)
            {
                case OperationType.EnsureKey:
                    // An EnsureKey row is inserted only when its key value is not already present.
                    if (EnsureKey(insert))
                    {
                        break;
                    }
                    Insert(revision, insert);
                    break;
                case OperationType.Insert:
                    Insert(revision, insert);
                    break;
                case OperationType.Append:
                    Append(revision, insert);
                    break;
                case OperationType.Delete:
                // Delete and Update share one path that first locates the existing record by its
                // primary field.
                case OperationType.Update:
                    Version(revision, insert, operationType);
                    break;
                case OperationType.Create:
                case OperationType.Numbered:
                case OperationType.Overwrite:
                case OperationType.Restore:
                case OperationType.Merge:
                    throw new Exception($"OperationType '{operationType}' not handled yet");
                // Ensure rows are resolved, which may register structures, but write no values.
                case OperationType.Ensure:
                    break;
                default:
                    throw new Exception($"OperationType '{operationType}' not found");
            }
        }
        /// <summary>
        /// Returns null when the prototype is absent. The search relies on the list staying sorted,
        /// which holds only while items are added through AddStructure, and on the element type's
        /// default comparer.
        /// </summary>
        public IFieldProvider? FindStructure(IFieldProvider prototype)
        {
            int i = this._subjectsTest.BinarySearch(prototype);
            return i < 0 ? null : this._subjectsTest[i];
        }
        /// <summary>
        /// A negative BinarySearch result is the bitwise complement of the insertion point. For
        /// example, -3 inserts at index 2, which keeps the list sorted; an existing match throws
        /// instead.
        /// </summary>
        private void AddStructure(IFieldProvider prototype)
        {
            int i = this._subjectsTest.BinarySearch(prototype);
            if (i >= 0)
            {
                throw new Exception($"Structure '{prototype.CreateField().Subject}' with Symbol.Key '{prototype.CreateField().Key}' already listed");
            }
            this._subjectsTest.Insert(~i, prototype);
        }
        private static void MergeElementVariant(IQueryPlanner stagingDb, IElement element, ISubject subject)
        {
            foreach (IVariance v in subject.Elements())
            {
                IRecordSource2 e = stagingDb.Build(v.Subject, v.Variant);
                IRecordSource2 elements = e;
                elements.SetItems(new IElement[] { element });
                IRecordSource2 ee = stagingDb.Wrap(e);
            }
        }
        private static void MergeFieldVariant(IQueryPlanner stagingDb, IContractNode field, ISubject subject)
        {
            foreach (IVariance v in subject.Fields())
            {
                IDescriptor e = stagingDb.Compose(v.Subject, v.Variant);
                IDescriptor fields = e;
                fields.SetItems(new IContractNode[] { field });
                IDescriptor ee = stagingDb.Unwrap(e);
            }
        }
        public IKeyDescriptor GetSymbolic(int key)
        {
            // Throws KeyNotFoundException for a key that is not in the current legend.
            return this._symbols[key];
        }
        /// <summary>
        /// Returns the To of the first mask whose From compares equal to the value, and the value
        /// itself otherwise. With the mask From "Dept" To "Ops", "Dept" becomes "Ops" and "Sales"
        /// is unchanged. Case handling comes from an embedded flag and the culture from the
        /// planner.
        /// </summary>
        private string MaskedValue(string value)
        {
            if (_for_masks == null)
            {
                return value;
            }
            if(_for_masks.Count == 0)
            {
                return value;
            }
            foreach (IRoute mask in _for_masks)
            {
                if (string.Compare(mask.From, value, EmbeddedData.ReadInt32(39552) != 0, this.GetWorker().Planner().Culture()) == 0)
                {
                    return mask.To;
                }
            }
            return value;
        }
        /// <summary>
        /// Selects each origin whose counter reached _for_batch and takes the parent element of the
        /// first sorted structure with that origin. Every non-root field of that element is then
        /// sorted against the revision in its own task. With _for_batch 100 and counters [120, 40],
        /// only the fields of origin 1 are sorted. A full origin with no matching structure throws.
        /// </summary>
        private void Batch(ITransactionRecord revision)
        {
            if(_for_batch <= 0)
            {
                return;
            }
            Collection<IContractNode> loop = new Collection<IContractNode>();
            for (int k = 0; k < _workingBatches.Length; k++)
            {
                if (_workingBatches[k].Count >= _for_batch)
                {
                    IElement? element = null;
                    foreach (IFieldProvider structure in this._subjectsTest)
                    {
                        // Index k holds origin k + 1, matching the Origin - 1 indexing used when
                        // the counters are incremented.
                        if (k + 1 == structure.CreateField().Origin)
                        {
                            element = structure.Field.GetParent();
                            break;
                        }
                    }
                    if (element == null)
                    {
                        throw new Exception($"Writer.Batch Element for Origin {k} not found");
                    }
                    foreach (IContractNode field in element.GetFields())
                    {
                        if (!field.IsRoot())
                        {
                            loop.Add(field);
                        }
                    }
                }
            }
            if(loop.Count == 0) {
                return;
            }
            Task[] tasks = new Task[loop.Count];
            for (int n = 0; n < loop.Count; n++)
            {
                // Copies the loop variable so each task sorts its own field; a lambda capturing n
                // would see the value it holds after the loop ends.
                int index = n;
                tasks[n] = Task.Factory.StartNew(() => { loop[index].Sort(revision); });
            }
            Task all = Task.WhenAll(tasks);
            try
            {
                all.Wait();
            }
            catch (AggregateException ex)
            {
                // Only the flattened message is kept; the inner exceptions are not attached to the
                // new exception.
                throw new Exception($"Writer.Batch failed: '{ex.Flatten().Message}'");
            }
            // After a successful Wait the status should be RanToCompletion; any other status is
            // treated as a failure.
            if (all.Status == TaskStatus.RanToCompletion)
            {
                return;
            }
            throw new Exception($"Writer.Batch failed to reach completion, status '{all.Status}'");
        }
        private static OperationType Operation(string operationType)
        {
            // Whether case is ignored comes from an embedded flag; a name outside OperationType
            // throws.
            return (OperationType)Enum.Parse(typeof(OperationType), operationType, EmbeddedData.ReadInt32(39600) != 0);
        }
        /// <summary>
        /// Checks every projected catalog whose root field is its element's selected field. Any
        /// non-null value already found through Find returns true. If no catalog sits on a selected
        /// field the row throws, and a keyed row with no existing value returns false, so Content
        /// inserts it.
        /// </summary>
        private static bool EnsureKey(IRowProjector entry)
        {
            bool keyed = false;
            foreach (IProgramCatalog insert in entry.Project())
            {
                if (insert.GetRoot().Field.GetParent().GetSelectedField().Equals(insert.GetRoot().Field))
                {
                    keyed = true;
                    foreach (IKeyValueEntry value in insert.ListPrograms())
                    {
                        if (value.Value != null)
                        {
                            if (insert.GetRoot().Field.GetChild(value.Value) != null)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            if(!keyed)
            {
                throw new Exception($"Operation type '{OperationType.EnsureKey}' requires a primary key");
            }
            return false;
        }
        /// <summary>
        /// Opens one Insert operation from the planner for the whole row. With batching on, each
        /// projected catalog bumps its origin's counter once, however many values it lists. Whether
        /// the write path is AddChild or GetOrAddChild is decided by comparing below-batch-size
        /// against an embedded flag, and only GetOrAddChild results are kept in _workingInserts.
        /// </summary>
        private void Insert(ITransactionRecord revision, IRowProjector entry)
        {
            IOperationBatch target = this.GetWorker().Planner().Operate(revision, OperationType.Insert);
            foreach (IProgramCatalog inserted in entry.Project())
            {
                bool masked;
                if (_for_batch > 0)
                {
                    // Origins start at 1, so origin 1 uses counter index 0.
                    ICounted counter = _workingBatches[inserted.GetRoot().CreateField().Origin - 1];
                    int count = counter.Count + 1;
                    counter.Count = count;
                    masked = (count < _for_batch ? 1 : 0) == EmbeddedData.ReadInt32(39648);
                }
                else
                {
                    masked = EmbeddedData.ReadInt32(39652) != 0;
                }
                foreach (IKeyValueEntry value in inserted.ListPrograms())
                {
                    if (value.Value != null)
                    {
                        try
                        {
                            if (masked)
                            {
                                inserted.GetRoot().Field.AddChild(value.Value, target);
                            }
                            else
                            {
                                _workingInserts.Add(inserted.GetRoot().Field.GetOrAddChild(value.Value, target));
                            }
                        }
                        catch (Exception)
                        {
                            // The original exception is replaced, keeping only the value and the
                            // structure namespace.
                            throw new Exception($"Invalid value '{value.Value}' supplied for: {inserted.GetRoot().CreateField().Subject}");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// First finds the record behind the row's root-field values and requires exactly one
        /// operation across the matches. For example, one key whose record carries two operations
        /// gives a count of 2 and throws. Non-root values are then written under that existing
        /// operation rather than a new one, with the same counting and path choice as Insert.
        /// </summary>
        private void Append(ITransactionRecord revision, IRowProjector entry)
        {
            List<IOperationBatch> reference = [];
            foreach (IProgramCatalog inserted in entry.Project())
            {
                if (inserted.GetRoot().Field.IsRoot())
                {
                    foreach (IKeyValueEntry value in inserted.ListPrograms())
                    {
                        if (value.Value != null)
                        {
                            IRecordSource? record = inserted.GetRoot().Field.GetChild(value.Value);
                            if (record != null)
                            {
                                reference.AddRange(record.GetOperations(revision));
                            }
                        }
                    }
                }
            }
            if (reference.Count != 1)
            {
                throw new Exception($"Writer.Append expects one record matching primary key value when {reference.Count} found");
            }
            foreach (IProgramCatalog inserted in entry.Project())
            {
                if (!inserted.GetRoot().Field.IsRoot())
                {
                    bool masked;
                    if (_for_batch > 0)
                    {
                        ICounted counter = _workingBatches[inserted.GetRoot().CreateField().Origin - 1];
                        int count = counter.Count + 1;
                        counter.Count = count;
                        masked = (count < _for_batch ? 1 : 0) == EmbeddedData.ReadInt32(39676);
                    }
                    else
                    {
                        masked = EmbeddedData.ReadInt32(39680) != 0;
                    }
                    foreach (IKeyValueEntry value in inserted.ListPrograms())
                    {
                        if (value.Value != null)
                        {
                            if (masked)
                            {
                                inserted.GetRoot().Field.AddChild(value.Value, reference[0]);
                            }
                            else
                            {
                                _workingInserts.Add(inserted.GetRoot().Field.GetOrAddChild(value.Value, reference[0]));
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Takes the primary field from the first catalog's element, then looks up the record
        /// through the catalogs whose match against that field agrees with an embedded flag. A
        /// missing record, or one whose taken operation is a Delete, throws. Otherwise a new Update
        /// or Delete operation is opened and every value is written as Insert does.
        /// </summary>
        private void Version(ITransactionRecord revision, IRowProjector entry, OperationType operationType)
        {
            IContractNode? primaryName = null;
            bool found = false;
            IRecordSource? notes = null;
            foreach (IProgramCatalog inserted in entry.Project())
            {
                if (!found)
                {
                    primaryName = inserted.GetRoot().Field.GetParent().GetSelectedField();
                    found = true;
                }
                if (primaryName == null) {
                    throw new Exception($"Operation type '{operationType} requires a primary field");
                }
                if ((primaryName.Equals(inserted.GetRoot().Field) ? 1 : 0) != EmbeddedData.ReadInt32(39708))
                {
                    foreach (IKeyValueEntry value in inserted.ListPrograms())
                    {
                        if (value.Value != null)
                        {
                            notes = inserted.GetRoot().Field.GetChild(value.Value);
                            if (notes != null)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            if (notes == null)
            {
                throw new Exception($"Operation type '{operationType}' requires a primary intersect");
            }
            IOperationBatch? scoped = notes.TakeOperation();
            if (scoped != null) {
                // Compares the two operation values as bytes.
                if ((byte)scoped.Operation() == (byte)OperationType.Delete)
                {
                    throw new Exception("Operation type 'Update/Delete' on Deleted record not allowed");
                }
            }
            IOperationBatch target = this.GetWorker().Planner().Operate(revision, operationType);
            foreach (IProgramCatalog inserted in entry.Project())
            {
                bool masked;
                if (_for_batch > 0)
                {
                    ICounted counter = _workingBatches[inserted.GetRoot().CreateField().Origin - 1];
                    int count = counter.Count + 1;
                    counter.Count = count;
                    masked = (count < _for_batch ? 1 : 0) == EmbeddedData.ReadInt32(39736);
                }
                else
                {
                    masked = EmbeddedData.ReadInt32(39740) != 0;
                }
                foreach (IKeyValueEntry value in inserted.ListPrograms())
                {
                    if (value.Value != null)
                    {
                        if (masked)
                        {
                            inserted.GetRoot().Field.AddChild(value.Value, target);
                        }
                        else
                        {
                            _workingInserts.Add(inserted.GetRoot().Field.GetOrAddChild(value.Value, target));
                        }
                    }
                }
            }
        }
    }
}
