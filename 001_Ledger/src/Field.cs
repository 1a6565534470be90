/*
 * Builds and maintains per-field key indexes for a record-binding engine. FieldFactory maps a
 * Primitive to a TypedField of the matching CLR type. Each TypedField keeps its children in
 * Lineage, kept in key order by binary-search inserts, or by Sort, which also folds equal keys
 * together. A separate Ordered list is rebuilt through AddOrdered and read back through
 * OrderedChildren. LocalizedEntry groups field definitions under a description and orders itself
 * by that description's invariant text.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using BelteRia.Reference;
using BelteRia.Identity;



namespace Ledger
{
    // A factory for generating the correct field container type
    public static class FieldFactory
    {
        /// <summary>
        /// Picks the generic key type from primitive and passes every other argument through
        /// unchanged. Int64 and AutoNumber both get long keys, and DateTime and Time both get
        /// DateTime keys.
        /// </summary>
        public static IContractNode Create(IElement element, ShortId id, String name, PhaseKind kind, Fusion fusion, Primitive primitive, Cardinality card, OrphanKind options)
        {
            switch (primitive)
            {
                case Primitive.Boolean:
                    return new TypedField<bool>(element, id, name, kind, fusion, primitive, card, options);

                case Primitive.Char:
                    return new TypedField<char>(element, id, name, kind, fusion, primitive, card, options);

                case Primitive.SByte:
                    return new TypedField<sbyte>(element, id, name, kind, fusion, primitive, card, options);

                case Primitive.Byte:
                    return new TypedField<byte>(element, id, name, kind, fusion, primitive, card, options);

                case Primitive.Int16:
                    return new TypedField<short>(element, id, name, kind, fusion, primitive, card, options);

                case Primitive.UInt16:
                    return new TypedField<ushort>(element, id, name, kind, fusion, primitive, card, options);

                case Primitive.Int32:
                    return new TypedField<int>(element, id, name, kind, fusion, primitive, card, options);

                case Primitive.UInt32:
                    return new TypedField<uint>(element, id, name, kind, fusion, primitive, card, options);

                case Primitive.Int64:
                case Primitive.AutoNumber:
                    return new TypedField<long>(element, id, name, kind, fusion, primitive, card, options);

                case Primitive.UInt64:
                    return new TypedField<ulong>(element, id, name, kind, fusion, primitive, card, options);

                case Primitive.Single:
                    return new TypedField<float>(element, id, name, kind, fusion, primitive, card, options);

                case Primitive.Double:
                    return new TypedField<double>(element, id, name, kind, fusion, primitive, card, options);

                case Primitive.Decimal:
                    return new TypedField<decimal>(element, id, name, kind, fusion, primitive, card, options);

                case Primitive.DateTime:
                case Primitive.Time:
                    return new TypedField<DateTime>(element, id, name, kind, fusion, primitive, card, options);

                case Primitive.String:
                    return new TypedField<string>(element, id, name, kind, fusion, primitive, card, options);

                case Primitive.Guid:
                    return new TypedField<System.Guid>(element, id, name, kind, fusion, primitive, card, options);

                case Primitive.Bytes:
                    return new TypedField<BinaryBlob>(element, id, name, kind, fusion, primitive, card, options);

                case Primitive.Empty:
                case Primitive.Object:
                case Primitive.DbNull:
                case Primitive.DateTimeOffset:
                case Primitive.TimeSpan:
                case Primitive.Geography:
                case Primitive.Geometry:
                case Primitive.Biometric:
                case Primitive.Genetic:
                    // Known primitives without a key type fail here with a "not supported"
                    // message. Values outside the enum reach the default case, which fails with
                    // "not recognized".
                    throw new System.Exception($"FieldFactory Primitive '{primitive}' not currently supported");

                default:
                    throw new System.Exception($"FieldFactory Primitive '{primitive}' not currently recognized");
            }
        }
    }

    /// <summary>
    /// T must be comparable both untyped and typed, so every supported key type can be ordered by
    /// KeyComparer or CultureComparer.
    /// </summary>
    public sealed class TypedField<T> : IComparable, IComparable<IContractNode>, IContractNode, IKeyedItem
        where T : IComparable, IComparable<T>
    {
        private readonly IElement Element;
        private readonly ShortId Id;
        private readonly String Name;
        private readonly PhaseKind Kind;
        private readonly Fusion Fusion;
        private readonly Primitive Primitive;
        private readonly Cardinality Card;
        private readonly OrphanKind Options;
        private List<RecordIndex2<T>> Ordered;
        private readonly IComparer<IValueSource<T>> IndexSorter;
        /// <summary>
        /// Holds the field's children and must stay sorted by IndexSorter for the binary searches
        /// in GetOrAddChild, GetChild and IndexOf to give meaningful results.
        /// </summary>
        private readonly List<RecordIndex2<T>> Lineage = new List<RecordIndex2<T>>();

        public TypedField(IElement element, ShortId id, String name, PhaseKind kind, Fusion fusion, Primitive primitive, Cardinality card, OrphanKind options)
        {
            // A null element throws at once, because IsRoot, GetOrAddChild and the string comparer
            // all read from Element.
            Element = element ?? throw new ArgumentNullException("element", "Element is a required field"); ;
            Id = id;
            Name = name;
            Kind = kind;
            Fusion = fusion;
            Primitive = primitive;
            Card = card;
            Options = options;

                 // String keys are ordered with the program collation's CompareInfo and
                 // CompareOptions. All other key types use KeyComparer, so the choice is fixed for
                 // the field's lifetime.
                 if (Primitive == Primitive.String) IndexSorter = new CultureComparer<T>( Element.GetProgram().GetCollation().Culture(), Element.GetProgram().GetCollation().IsReadOnly() );
            else                                    IndexSorter = new KeyComparer<T>();
        }

        public ShortId Identifier()
        {
            return Id;
        }

        public String Label()
        {
            return Name;
        }

        public IElement GetParent()
        {
            return Element;
        }

        public PhaseKind GetKind()
        {
            return Kind;
        }

        public Fusion GetFusion()
        {
            return Fusion;
        }

        public Primitive GetPrimitive()
        {
            return Primitive;
        }

        public Cardinality GetCardinality()
        {
            return Card;
        }

        public bool IsRoot()
        {
            // IsRoot relies on Equals, while GetOrAddChild and AddChild test the same relation by
            // reference.
            return Element.GetSelectedField().Equals(this);
        }

        public OrphanKind GetOptions()
        {
            return Options;
        }

        public IEnumerable<IRecordSource> GetChildren()
        {
            return Lineage;
        }

        /// <summary>
        /// Gathers the segments that match path from every child into one list. It then sorts the
        /// combined list with the records' own default ordering, so the result does not follow
        /// Lineage order.
        /// </summary>
        public IEnumerable<IQuotaRecord> Filter(BindPath path)
        {
            List<IQuotaRecord> records = new List<IQuotaRecord>();

            foreach (RecordIndex2<T> p in Lineage)
                records.AddRange(p.GetSegments(path));

            records.Sort();

            return records;
        }

        public int GetChildCount()
        {
            return Lineage.Count;
        }

        public IRecordSource GetOrAddChild(object key, IOperationBatch batch)
        {
            // Builds a probe entry from the raw key so that it can be compared with IndexSorter
            // against existing children.
            var temp = (RecordIndex2<T>)PrimitiveFactory<T>.Create(this, key);

            // A negative result is the bitwise complement of the insertion point. For example, -3
            // means insert at index 2, which keeps Lineage sorted.
            int eq = Lineage.BinarySearch(temp, (IComparer<RecordIndex2<T>>)IndexSorter);

            if (eq < 0)
            {
                //The item was not found.  Insert.
                Lineage.Insert(~eq, temp);
            }
            else
            {
                // A duplicate key reuses the existing child, so the probe created above is
                // dropped.
                temp = Lineage[eq];
            }

            temp.Discard(batch);
            batch.AddItem(temp);

            // When this field is the element's selected field, the child is removed from the batch
            // straight after being added.
            if ((object)Element.GetSelectedField() == this)
                batch.RemoveItem(temp);

            return temp;
        }

        public void AddChild(object key, IOperationBatch batch)
        {
            var temp = (RecordIndex2<T>)PrimitiveFactory<T>.Create(this, key);
            // Appends without searching, so Lineage can become unsorted or hold duplicate keys
            // until Sort runs.
            Lineage.Add(temp);
            temp.Discard(batch);
            batch.AddItem(temp);

            if ((object)Element.GetSelectedField() == this)
                batch.RemoveItem(temp);
        }

        public IRecordSource? GetChild(object key)
        {
            var temp = (RecordIndex2<T>)PrimitiveFactory<T>.Create(this, key);
            int eq = Lineage.BinarySearch(temp, (IComparer<RecordIndex2<T>>)IndexSorter);

            if(eq >= 0 )
                return Lineage[eq];

            return null;
        }

        public IRecordSource? GetChild(int index)
        {
            if (index < 0 || index >= Lineage.Count)
                return null;

            return Lineage[index];
        }

        /// <summary>
        /// Returns the child's index when the key is present. Otherwise it returns the negative
        /// complement of the insertion point, not -1.
        /// </summary>
        public int IndexOf(object key)
        {
            var temp = (RecordIndex2<T>)PrimitiveFactory<T>.Create(this, key);

            int eq = Lineage.BinarySearch(temp, (IComparer<RecordIndex2<T>>)IndexSorter);

            return eq;
        }

        public int GetCount()
        {
            return Lineage.Count;
        }

        public void TrimExcess()
        {
            // Shrinks the list's capacity and then calls Reset on every remaining child. Merge
            // depends on this after it removes duplicates.
            Lineage.TrimExcess();

            foreach (RecordIndex2<T> p in Lineage)
                p.Reset();
        }

        /// <summary>
        /// IContractNode names this step Reset as well; it is the same trim and child reset.
        /// </summary>
        public void Reset() => TrimExcess();

        public ICursor CreateCursor(int position)
        {
            return new RecordCursor<T>(GetPrimitive(), position, Id);
        }

        public IEnumerable<IRecordSource> OrderedChildren
        {
            get
            {
                // While Direction is Descending each read gives Ordered in reverse; the list itself
                // stays in order for the binary searches of AddOrdered.
                if (Direction == TraversalDirection.Backward)
                    return Enumerable.Reverse(Ordered);

                return Ordered;
            }
        }

        public void AddOrdered(IRecordSource source, IOperationBatch batch, bool reset)
        {
            if( reset )
            {
                // Only a call with reset set creates the Ordered list. ClearOrdered and
                // OrderedChildren need at least one such call first.
                Ordered = new List<RecordIndex2<T>>();
            }

            // Keys come from the source's label, and equal labels share one entry. Unlike
            // GetOrAddChild, the entry is never added to the batch.
            var temp = (RecordIndex2<T>)PrimitiveFactory<T>.Create(this, source.GetLabel());

            int eq = Ordered.BinarySearch(temp, (IComparer<RecordIndex2<T>>)IndexSorter);

            if (eq < 0)
            {
                //The item was not found.  Insert.
                Ordered.Insert(~eq, temp);
            }
            else
            {
                temp = Ordered[eq];
            }

            temp.Discard(batch);
        }

        public void ClearOrdered()
        {
            Ordered.Clear();
        }

        public TraversalDirection Direction { get; set; }

        public void ReverseChildren()
        {
            // Reversing breaks the ascending order that the binary searches expect until Sort runs
            // again.
            Lineage.Reverse();
        }

        public void Sort(ITransactionRecord transaction)
        {
            // Sorting first places equal keys next to each other, which Merge needs because it
            // compares each entry only with the last one kept.
            Lineage.Sort((IComparer<RecordIndex2<T>>)IndexSorter);
            Merge(transaction);
        }

        public int CompareTo(object value)
        {
            // A null argument yields 1, so null orders before any field. A non-null value that is
            // not an IContractNode throws.
            if (value == null)
                return 1;

            var other = value as IContractNode;

            if (other != null)
                return CompareTo(other);
            else
                throw new System.ArgumentException("Argument must implement IField");
        }

        public int CompareTo(IContractNode other)
        {
            if (other != null)
                return Identifier().CompareTo( other.Identifier() );
            else
                return 1; //Everything is larger than null.  Remember param order.            
        }

        /// <summary>
        /// Collapses runs of equal keys in place with two indexes. keep marks the last unique entry
        /// and i scans ahead.
        /// </summary>
        private void Merge(ITransactionRecord transaction)
        {
            int count = Lineage.Count;

            if (count == 0)
                return;

            int keep = 0;

            // Example with sorted keys [A, A, B]. At i=1 the second A hands its operations to
            // Lineage[0], commits, and becomes null. At i=2, B moves to index 1 and keep becomes
            // 1.
            for (int i = 1; i < count; i++)
            {
                if (IndexSorter.Compare((IValueSource<T>)Lineage[keep], (IValueSource<T>)Lineage[i]) == 0)
                {
                    foreach (IOperationBatch operation in Lineage[i].GetOperations(transaction))
                        Lineage[keep].Discard(operation);

                    Lineage[i].Commit();
                    // Cleared slots are cut off by RemoveRange below and never read in between.
                    Lineage[i] = null;
                }
                else if (++keep != i)
                {
                    Lineage[keep] = Lineage[i];
                    Lineage[i] = null;
                }
            }

            // With no duplicates, keep ends at count-1 and nothing is removed or reset.
            if (keep + 1 == count)
                return;

            // In the example this removes count-keep-1 = 1 entry from index 2, which leaves [A,
            // B].
            Lineage.RemoveRange(keep + 1, count - keep - 1);
            TrimExcess();
        }
    }

    /// <summary>
    /// Holds a localized and an invariant description together with the culture used to compare
    /// them, plus an ordered list of field definitions.
    /// </summary>
    public sealed class LocalizedEntry : IDescriptor, IComparable, IComparable<IDescriptor>
    {
        private  readonly String                 Description;
        private  readonly String                 DescriptionInvariant;
        private  readonly CultureInfo            Culture;
        private  readonly List<IContractNode>    FieldDefinitions = new List<IContractNode>();

        public LocalizedEntry(String description, String descriptionInvariant, CultureInfo culture)
        {
            Description          = description         ;
            DescriptionInvariant = descriptionInvariant;
            Culture              = culture             ;
        }

        /// <summary>
        /// Name returns the invariant description, and CompareTo matches that against other
        /// entries' Name.
        /// </summary>
        public String                        Name   () { return DescriptionInvariant;   }
        public String                        Summary() { return Description;            }  
        public IEnumerable<IContractNode>    Items  () { return FieldDefinitions;       }
        public int                           Count  () { return FieldDefinitions.Count; }

        public void SetItems(IEnumerable<IContractNode> a)
        {
            // Appends to the existing definitions rather than replacing them, so calling it twice
            // keeps both sets.
            FieldDefinitions.AddRange(a);
        }

        public void Refresh()
        {
            // Only shrinks the list's capacity and leaves the contents unchanged.
            FieldDefinitions.TrimExcess();
        }

        public int CompareTo(object value)
        {
            if (value == null)
                return 1;

            var other = value as IDescriptor;

            if (other == null)
                throw new System.ArgumentException("Argument must be an IFieldVariant");

            return CompareTo(other);
        }

        public int CompareTo(IDescriptor other)
        {
            if (other != null)
                return String.Compare(DescriptionInvariant, other.Name(), false, Culture);
            else
                return 1; //Everything is larger than null.  Remember param order.
        }
    }

}
