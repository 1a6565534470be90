/*
 * Defines sortable value and entity types for a record store. Most comparable types pair two
 * methods: a non-generic CompareTo rejects arguments of the wrong interface and forwards the rest
 * to a helper, and a typed CompareTo orders by a single key. The keys are a sequence number for
 * record bounds, content byte by byte and then length for blobs, and start position then a second
 * position for fragments. Program elements order by identifier, variants and label groups by
 * culture-aware name, and entrants by a key taken from a created field. ProgramElement keeps its
 * fields sorted, so both lookups and inserts depend on IContractNode ordering.
 */
#nullable enable
using BelteRia.Identity;

namespace Ledger {
    /// <summary>
    /// A mutable key/value pair with an optional flag. None of the setters check their values, so
    /// Key and Value can stay null after construction.
    /// </summary>
    public sealed class OptionEntry
    {
        private string key;

        private string value;

        private bool optional;

        public OptionEntry()
        {
        }

        public string Key
        {
            get
            {
                return this.key;
            }
            set
            {
                this.key = value;
            }
        }

        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        public bool Optional
        {
            get
            {
                return this.optional;
            }
            set
            {
                this.optional = value;
            }
        }
    }

    /// <summary>
    /// Pairs an operation batch with an explicit upper value. The lower value is never stored:
    /// Lower derives it from the record on every read.
    /// </summary>
    public readonly struct RecordBound : IQuotaRecord, System.IComparable, System.IComparable<IQuotaRecord>
    {
        private readonly IOperationBatch record;

        private readonly long upper;

        public RecordBound(IOperationBatch record, long upper)
        {
            this.record = record;
            this.upper = upper;
        }

        public IOperationBatch Record
        {
            get
            {
                return this.record;
            }
        }

        /// <summary>
        /// Recomputed on each access by passing this bound through RecordBoundAccess, taking
        /// Owner() and applying TransactionRecordCounter. Because of that, Lower can change if the
        /// underlying record does, while Upper is fixed at construction.
        /// </summary>
        public long Lower
        {
            get
            {
                return TransactionRecordCounter.Apply(RecordBoundAccess.Invoke(in this).Owner());
            }
        }

        public long Upper
        {
            get
            {
                return this.upper;
            }
        }

        /// <summary>
        /// A null argument gets a constant result read from EmbeddedData. A non-null argument that
        /// QuotaRecordCast cannot turn into an IQuotaRecord raises ArgumentException instead of
        /// being ordered.
        /// </summary>
        public int CompareTo(object? value)
        {
            if (value == null)
            {
                return EmbeddedData.ReadInt32(38008);
            }

            IQuotaRecord? bound = QuotaRecordCast.TryCast(value);
            if (bound == null)
            {
                throw new System.ArgumentException("Argument must be an IBound");
            }

            return RecordBoundCompareTo.Invoke(in this, bound);
        }

        /// <summary>
        /// Orders only by the Sequence() of the two records. Lower and Upper play no part, so two
        /// bounds with different spans but equal sequences compare as equal.
        /// </summary>
        public int CompareTo(IQuotaRecord? other)
        {
            if (other != null)
            {
                long sequence = RecordBoundAccess.Invoke(in this).Sequence();
                return sequence.CompareTo(QuotaRecordRecord.Apply(other).Sequence());
            }

            return EmbeddedData.ReadInt32(38012);
        }
    }

    /// <summary>
    /// A plain holder for a lower, upper and outer position plus the AsWas flag. The constructor
    /// does not check how lower, upper and outer relate, so the values are kept exactly as given.
    /// </summary>
    public readonly struct BoundSpan : BindPath
    {
        private readonly long lower;

        private readonly long upper;

        private readonly long outer;

        private readonly bool asWas;

        public BoundSpan(long lower, long upper, long outer, bool asWas)
        {
            this.lower = lower;
            this.upper = upper;
            this.outer = outer;
            this.asWas = asWas;
        }

        public long Lower
        {
            get
            {
                return this.lower;
            }
        }

        public long Upper
        {
            get
            {
                return this.upper;
            }
        }

        public long Outer
        {
            get
            {
                return this.outer;
            }
        }

        public bool AsWas
        {
            get
            {
                return this.asWas;
            }
        }
    }

    /// <summary>
    /// Wraps a byte array and orders blobs by content. The array passed to the first constructor is
    /// stored as is, so later changes by the caller show up in comparisons and labels.
    /// </summary>
    public sealed class BinaryBlob : IBinaryPayload, System.IComparable, System.IComparable<IBinaryPayload>
    {
        private readonly byte[] binary;

        public BinaryBlob(byte[] binary)
        {
            this.binary = binary;
        }

        /// <summary>
        /// System.Convert.FromBase64String throws FormatException on input that is not valid
        /// Base64, so a bad string fails here instead of producing an empty blob.
        /// </summary>
        public BinaryBlob(string base64)
        {
            this.binary = System.Convert.FromBase64String(base64);
        }

        public byte[] Binary
        {
            get
            {
                return this.binary;
            }
        }

        /// <summary>
        /// Base64-encodes the bytes that BlobAccess returns. For a blob made from a Base64 string,
        /// this gives back an equivalent encoding of the decoded bytes.
        /// </summary>
        public string GetLabel()
        {
            return System.Convert.ToBase64String(BlobAccess.Invoke(this));
        }

        public int CompareTo(object? value)
        {
            if (value == null)
            {
                return EmbeddedData.ReadInt32(38016);
            }

            IBinaryPayload? payload = PayloadCast.TryCast(value);
            if (payload != null)
            {
                return BinaryBlobCompareTo.Invoke(this, payload);
            }

            throw new System.ArgumentException("Argument must be a IBytes");
        }

        /// <summary>
        /// A missing payload, or one whose bytes come back null from BinaryPayloadBinary, is handled
        /// first and returns a fixed result. Two empty arrays, or one empty array against a longer
        /// one, then take their own early returns before the bytes are scanned.
        /// </summary>
        public int CompareTo(IBinaryPayload? other)
        {
            if ((other != null ? BinaryPayloadBinary.Apply(other) : null) == null)
            {
                return EmbeddedData.ReadInt32(38020);
            }

            int ownLength = (int)ByteArrayUtility.GetLength(BlobAccess.Invoke(this));
            int otherLength = (int)ByteArrayUtility.GetLength(BinaryPayloadBinary.Apply(other));
            if (ownLength == 0 && otherLength == 0)
            {
                return EmbeddedData.ReadInt32(38024);
            }

            if (ownLength == 0 && otherLength > EmbeddedData.ReadInt32(38028))
            {
                return EmbeddedData.ReadInt32(38032);
            }

            if (otherLength == 0 && ownLength > EmbeddedData.ReadInt32(38036))
            {
                return EmbeddedData.ReadInt32(38040);
            }

            // Walks the own bytes and returns at the first position where the bytes differ, with
            // the sign taken from the byte comparison. For example, {1, 2, 5} against {1, 3}
            // differs at index 1, and 2 < 3 gives a negative result. The check inside the loop
            // handles the case where the other array runs out first.
            for (int index = EmbeddedData.ReadInt32(38044); index < ownLength; index += EmbeddedData.ReadInt32(38056))
            {
                if (otherLength - EmbeddedData.ReadInt32(38048) < index)
                {
                    return EmbeddedData.ReadInt32(38052);
                }

                // Reads the byte through a ref into the array that BlobAccess returns, so no
                // separate copy of the array is made for each step.
                ref byte current = ref BlobAccess.Invoke(this)[index];
                int result = current.CompareTo(BinaryPayloadBinary.Apply(other)[index]);
                if (result != 0)
                {
                    return result;
                }
            }

            // Reached only when every shared position was equal. The length decides the order from
            // here, so a blob that is a prefix of the other sorts by which one is longer.
            if (otherLength > ownLength)
            {
                return EmbeddedData.ReadInt32(38060);
            }

            return EmbeddedData.ReadInt32(38064);
        }
    }

    /// <summary>
    /// Ties a program element to a list of instruction headers. Instructions exposes the list
    /// itself, so callers add and remove entries directly rather than through this class.
    /// </summary>
    public sealed class FragmentBlock : IFragmentSource, System.IComparable, System.IComparable<IFragmentSource>
    {
        private readonly IProgramElement fragment;

        private readonly System.Collections.Generic.List<IRecordHeader> instructions = new System.Collections.Generic.List<IRecordHeader>();

        public FragmentBlock(IProgramElement fragment)
        {
            this.fragment = fragment;
        }

        public IProgramElement Fragment
        {
            get
            {
                return this.fragment;
            }
        }

        public System.Collections.Generic.List<IRecordHeader> Instructions
        {
            get
            {
                return this.instructions;
            }
        }

        /// <summary>
        /// Wrong-typed arguments raise a plain System.Exception here, unlike the ArgumentException
        /// raised by the other types in this file.
        /// </summary>
        public int CompareTo(object? value)
        {
            if (value == null)
            {
                return EmbeddedData.ReadInt32(38068);
            }

            IFragmentSource? source = FragmentSourceCast.TryCast(value);
            if (source != null)
            {
                return FragmentBlockCompareTo.Invoke(this, source);
            }

            throw new System.Exception("Argument must implement ICommission");
        }

        /// <summary>
        /// Orders first by the value ProgramElementProgramKey reads from each fragment, and falls back
        /// to the ProgramElementElementKey value only on a tie. For example, starts 10 and 10 tie, so ends
        /// 14 and 20 then decide and this block sorts first.
        /// </summary>
        public int CompareTo(IFragmentSource? other)
        {
            if (other == null)
            {
                return EmbeddedData.ReadInt32(38072);
            }

            int result;
            long position = ProgramElementProgramKey.Apply(FragmentBlockAccess.Invoke(this));
            result = position.CompareTo(ProgramElementProgramKey.Apply(FragmentSourceFragment.Apply(other)));
            if (result == 0)
            {
                position = ProgramElementElementKey.Apply(FragmentBlockAccess.Invoke(this));
                return position.CompareTo(ProgramElementElementKey.Apply(FragmentSourceFragment.Apply(other)));
            }

            return result;
        }
    }

    /// <summary>
    /// Groups record sources under the label of one of them. The list is a reference, so copies of
    /// this struct share the same list, and AddChild on one copy is visible through all the others.
    /// </summary>
    public struct NameGroup : IItemSource
    {
        private readonly System.Collections.Generic.List<IRecordSource> sources;

        public NameGroup(IRecordSource source)
        {
            // The struct is initialised before the list is assigned, so every other field starts
            // from a defined state.
            StructInitializer.Initialize(ref this);
            this.sources = new System.Collections.Generic.List<IRecordSource>()
            {source};
        }

        /// <summary>
        /// The tag comes from the source at an index read from EmbeddedData, so the group has to
        /// hold at least that many sources before it is tagged.
        /// </summary>
        public string GetTag()
        {
            return this.sources[EmbeddedData.ReadInt32(38076)].GetLabel();
        }

        public System.Collections.Generic.IEnumerable<IRecordSource> GetChildren()
        {
            return this.sources;
        }

        /// <summary>
        /// The weight is simply the number of sources that have been added, counting the one given
        /// to the constructor.
        /// </summary>
        public int GetWeight()
        {
            return this.sources.Count;
        }

        public void AddChild(IRecordSource source)
        {
            this.sources.Add(source);
        }

        /// <summary>
        /// Only releases unused list capacity. The sources and their order stay the same.
        /// </summary>
        public void TrimItems()
        {
            this.sources.TrimExcess();
        }
    }

    /// <summary>
    /// Orders label groups by their tags, using the culture and case sensitivity fixed at
    /// construction.
    /// </summary>
    internal sealed class CultureNameComparer : System.Collections.Generic.IComparer<NameGroup>
    {
        private readonly System.Globalization.CultureInfo culture;

        private readonly bool ignoreCase;

        public CultureNameComparer(System.Globalization.CultureInfo culture, bool ignoreCase)
        {
            this.culture = culture;
            this.ignoreCase = ignoreCase;
        }

        public int Compare(NameGroup x, NameGroup y)
        {
            // The ignoreCase argument passed to string.Compare is true only when the 1 or 0 from
            // this comparer's flag equals a value read from EmbeddedData.
            return string.Compare(x.GetTag(), y.GetTag(), (this.ignoreCase ? 1 : 0) == EmbeddedData.ReadInt32(38080), this.culture);
        }
    }

    /// <summary>
    /// A mutable count holder. The setter accepts any int, including negative values.
    /// </summary>
    public sealed class Counter : ICounted
    {
        private int count;

        public Counter()
        {
        }

        public int Count
        {
            get
            {
                return this.count;
            }
            set
            {
                this.count = value;
            }
        }
    }

    /// <summary>
    /// A program element with an identifier and label, a sorted set of fields and at most one
    /// selected field. The program cursor is required; the identifier and label are stored without
    /// checks.
    /// </summary>
    public sealed class ProgramElement : IElement, IKeyedItem, System.IComparable, System.IComparable<IElement>
    {
        private readonly IEntityCursor program;

        private readonly ShortId identifier;

        private readonly string label;

        private IContractNode selectedField;

        private readonly System.Collections.Generic.List<IContractNode> fields = new System.Collections.Generic.List<IContractNode>();

        public ProgramElement(IEntityCursor program, ShortId identifier, string label)
        {
            IEntityCursor checkedProgram = program;
            if (program == null)
            {
                throw new System.Exception("Element.Program is a required field");
            }

            // The null check comes before any assignment, so a failed construction never produces
            // a partly set element.
            this.program = checkedProgram;
            this.identifier = identifier;
            this.label = label;
        }

        public ShortId Identifier()
        {
            return this.identifier;
        }

        public string Label()
        {
            return this.label;
        }

        public IEntityCursor GetProgram()
        {
            return this.program;
        }

        public IContractNode GetSelectedField()
        {
            return this.selectedField;
        }

        /// <summary>
        /// Null is rejected with ArgumentNullException, so once a field has been selected, the
        /// selection can be changed but never cleared.
        /// </summary>
        public void SetSelectedField(IContractNode field)
        {
            ProgramElement element = this;
            IContractNode checkedField = field;
            if (field == null)
            {
                throw new System.ArgumentNullException("field", "Required field");
            }

            element.selectedField = checkedField;
        }

        public System.Collections.Generic.IEnumerable<IContractNode> GetFields()
        {
            return this.fields;
        }

        /// <summary>
        /// Delegates filtering to the selected field. With no selection it returns a new empty
        /// collection, so callers always get a sequence and never null.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IQuotaRecord> FindElements(BindPath path)
        {
            if (this.selectedField != null)
            {
                return this.selectedField.Filter(path);
            }

            System.Collections.Generic.IEnumerable<IQuotaRecord> empty = new System.Collections.ObjectModel.Collection<IQuotaRecord>();
            return empty;
        }

        public int GetFieldCount()
        {
            return this.selectedField != null ? this.selectedField.GetChildCount() : 0;
        }

        /// <summary>
        /// Keeps fields sorted and free of duplicates. A miss inserts at ~index; for example,
        /// searching [a, c] for b returns -2, and ~(-2) = 1 places b between them. A hit returns
        /// the stored equal field instead, so callers must use the return value.
        /// </summary>
        public IContractNode AddOrGetField(IContractNode field)
        {
            int index = this.fields.BinarySearch(field);
            if (index < EmbeddedData.ReadInt32(38084))
            {
                this.fields.Insert(~index, field);
            }
            else
            {
                field = this.fields[index];
            }

            return field;
        }

        /// <summary>
        /// This is the raw BinarySearch result. A missing field gives the bitwise complement of its
        /// insertion point, so the value is negative and is not null.
        /// </summary>
        public System.Nullable<int> FindFieldIndex(IContractNode field)
        {
            return new System.Nullable<int>(this.fields.BinarySearch(field));
        }

        /// <summary>
        /// Trims this list's capacity and then asks every field to trim its own children, so one
        /// call compacts the whole field tree.
        /// </summary>
        public void TrimFields()
        {
            this.fields.TrimExcess();
            using (System.Collections.Generic.List<IContractNode>.Enumerator enumerator = this.fields.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.TrimExcess();
                }
            }
        }

        public int CompareTo(object? value)
        {
            if (value == null)
            {
                return EmbeddedData.ReadInt32(38088);
            }

            IElement? element = ElementCast.TryCast(value);
            if (element != null)
            {
                return ProgramElementCompareTo.Invoke(this, element);
            }

            throw new System.ArgumentException("Argument must implement IElement");
        }

        /// <summary>
        /// Orders elements only by identifier, through ShortIdCompareTo. The label and fields play no
        /// part, so elements with the same identifier compare as equal.
        /// </summary>
        public int CompareTo(IElement? other)
        {
            if (other != null)
            {
                ShortId id = Identifier();
                return ShortIdCompareTo.Invoke(ref id, other.Identifier());
            }

            return EmbeddedData.ReadInt32(38092);
        }
    }

    /// <summary>
    /// A named, titled variant that holds a list of elements and the culture used when comparing
    /// names.
    /// </summary>
    public sealed class ElementVariant : IRecordSource2, System.IComparable, System.IComparable<IRecordSource2>
    {
        private readonly string title;

        private readonly string name;

        private readonly System.Globalization.CultureInfo culture;

        private readonly System.Collections.Generic.List<IElement> elements = new System.Collections.Generic.List<IElement>();

        public ElementVariant(string title, string name, System.Globalization.CultureInfo culture)
        {
            this.title = title;
            this.name = name;
            this.culture = culture;
        }

        public string GetName()
        {
            return this.name;
        }

        public string GetTitle()
        {
            return this.title;
        }

        public System.Collections.Generic.IEnumerable<IElement> GetItems()
        {
            return this.elements;
        }

        public int GetCount()
        {
            return this.elements.Count;
        }

        /// <summary>
        /// Appends to the existing list rather than replacing it, so calling this twice keeps the
        /// items from both calls.
        /// </summary>
        public void SetItems(System.Collections.Generic.IEnumerable<IElement> items)
        {
            this.elements.AddRange(items);
        }

        /// <summary>
        /// Only releases spare capacity. The elements stay in place despite the name.
        /// </summary>
        public void Reset()
        {
            this.elements.TrimExcess();
        }

        public int CompareTo(object? value)
        {
            if (value == null)
            {
                return EmbeddedData.ReadInt32(38096);
            }

            IRecordSource2? variant = VariantCast.TryCast(value);
            if (variant == null)
            {
                throw new System.ArgumentException("Argument must be an IElementVariant");
            }

            return ElementVariantCompareTo.Invoke(this, variant);
        }

        /// <summary>
        /// Compares names using this variant's culture, and case sensitivity comes from an
        /// EmbeddedData value. Because the other variant's culture is ignored, a.CompareTo(b) and
        /// b.CompareTo(a) may use different rules.
        /// </summary>
        public int CompareTo(IRecordSource2? other)
        {
            if (other != null)
            {
                return string.Compare(this.name, other.GetName(), EmbeddedData.ReadInt32(38100) != 0, this.culture);
            }

            return EmbeddedData.ReadInt32(38104);
        }
    }

    /// <summary>
    /// Links a root field provider to a mutable collection of program entries. The collection is
    /// returned as is, so callers fill it directly.
    /// </summary>
    internal sealed class Entrant : IProgramCatalog, System.IComparable, System.IComparable<IProgramCatalog>
    {
        private readonly IFieldProvider root;

        private readonly System.Collections.ObjectModel.Collection<IKeyValueEntry> programs = new System.Collections.ObjectModel.Collection<IKeyValueEntry>();

        public Entrant(IFieldProvider root)
        {
            this.root = root;
        }

        public IFieldProvider GetRoot()
        {
            return this.root;
        }

        public System.Collections.ObjectModel.Collection<IKeyValueEntry> ListPrograms()
        {
            return this.programs;
        }

        public int CompareTo(object? value)
        {
            if (value == null)
            {
                return EmbeddedData.ReadInt32(38108);
            }

            IProgramCatalog? catalog = CatalogCast.TryCast(value);
            if (catalog == null)
            {
                throw new System.ArgumentException("Argument must be an IEntrant");
            }

            return EntrantCompareTo.Invoke(this, catalog);
        }

        /// <summary>
        /// Each comparison calls CreateField on both roots and compares the int keys from KeyOf.
        /// Sorting n entrants therefore creates fields many times over, and the order holds only if
        /// CreateField keeps giving the same key.
        /// </summary>
        public int CompareTo(IProgramCatalog? other)
        {
            if (other != null)
            {
                int key = KeyOf.Apply(this.root.CreateField());
                return key.CompareTo(KeyOf.Apply(other.GetRoot().CreateField()));
            }

            return EmbeddedData.ReadInt32(38112);
        }
    }
}
