/*
 * Keeps record versions in a two-level sorted index and defines the plain data records that the
 * query and write layer passes around. VersionIndex holds VersionBucket objects sorted by an int
 * hash, and each bucket holds VersionEntry objects sorted by their own hash. Both levels use
 * List.BinarySearch and insert at the complement of a miss, so the lists stay ordered without
 * re-sorting. WhereClause<T> builds WhereCondition items by reading a type's static PcrHash
 * through reflection and resolving a field from it, throwing IncidentException at the first step
 * that yields null. ThreadLocalBuffers gives each thread one buffer, created on first use and
 * reused afterwards.
 */
using System;

namespace Ledger
{
    /// <summary>
    /// Orders only by the hash and ignores the instance, so two entries with an equal hash count as
    /// the same entry in a bucket's binary search.
    /// </summary>
    sealed class VersionEntry : IComparable, IComparable<VersionEntry>
    {
        readonly int hash;
        readonly object instance;

        internal VersionEntry(int hash, object instance)
        {
            this.hash = hash;
            this.instance = instance;
        }

        int ReadHash { get => hash; }

        internal object Instance { get => instance; }

        /// <summary>
        /// Non-generic comparison for callers that hold only an object; anything that is not a
        /// VersionEntry, including null, throws instead of being ordered.
        /// </summary>
        public int CompareTo(object value)
        {
            var entry = value as VersionEntry;
            if (entry == null)
                throw new ArgumentException("Argument must implement Version");
            return ReadHash.CompareTo(entry.ReadHash);
        }

        /// <summary>
        /// A null other sorts before this entry, so any entry is greater than null.
        /// </summary>
        public int CompareTo(VersionEntry other)
        {
            if (other != null)
            {
                int own = ReadHash;
                return own.CompareTo(other.ReadHash);
            }
            return 1;
        }
    }

    /// <summary>
    /// Buckets compare only by their hash, so a new empty bucket can serve as a search key for an
    /// existing bucket with the same hash.
    /// </summary>
    public sealed class VersionBucket : IComparable, IComparable<VersionBucket>
    {
        readonly int pcrHash;
        /// <summary>
        /// Kept sorted by entry hash at all times, and only GetOrAddEntry changes it.
        /// </summary>
        readonly System.Collections.Generic.List<VersionEntry> entries = new();

        public VersionBucket(int pcrHash)
        {
            this.pcrHash = pcrHash;
        }

        int PcrHash { get => pcrHash; }

        /// <summary>
        /// Returns the stored entry rather than the argument, so every caller ends up sharing the
        /// first instance added for a hash. Example: with stored hashes 3 and 9, adding hash 5
        /// makes BinarySearch return -2, ~(-2) is 1, and the entry lands between them; adding
        /// another hash 5 later returns the first one.
        /// </summary>
        internal VersionEntry GetOrAddEntry(VersionEntry entry)
        {
            var index = entries.BinarySearch(entry);
            if (index < 0)
            {
                // ~index is the position of the first larger element, which keeps the list sorted
                // after the insert.
                entries.Insert(~index, entry);
                return entry;
            }
            else
            {
                return entries[index];
            }
        }

        public int CompareTo(object value)
        {
            var bucket = value as VersionBucket;
            if (bucket == null)
                throw new ArgumentException("Argument must implement VersionCache");
            return PcrHash.CompareTo(bucket.PcrHash);
        }

        public int CompareTo(VersionBucket other)
        {
            if (other != null)
            {
                int own = PcrHash;
                return own.CompareTo(other.PcrHash);
            }
            return 1;
        }
    }

    /// <summary>
    /// Top level of the index; buckets stay sorted by pcr hash, so each lookup is one binary
    /// search.
    /// </summary>
    sealed class VersionIndex
    {
        readonly System.Collections.Generic.List<VersionBucket> buckets = new();

        public VersionIndex() { }

        /// <summary>
        /// Builds a probe bucket on every call and inserts it only when no bucket has that hash;
        /// otherwise the probe is dropped and the existing bucket resolves the entry. On the
        /// new-bucket path the bucket is empty, so the given entry is added and returned unchanged.
        /// </summary>
        internal VersionEntry AddEntry(int pcrHash, VersionEntry entry)
        {
            var bucket = new VersionBucket(pcrHash);
            var index = buckets.BinarySearch(bucket);
            if (index < 0)
            {
                buckets.Insert(~index, bucket);
                bucket.GetOrAddEntry(entry);
                return entry;
            }
            else
            {
                var existing = buckets[index];
                return existing.GetOrAddEntry(entry);
            }
        }
    }

    public sealed class IdentityRef : IHashedRecord
    {
        readonly int readHash;
        readonly string linearId;

        public IdentityRef(int readHash = default, string linearId = "IDENTITY")
        {
            this.readHash = readHash;
            this.linearId = linearId;
        }

        /// <summary>
        /// Because this property is static, WhereClause.Add can find it by name through reflection
        /// and read it with a null target.
        /// </summary>
        public static int PcrHash { get => EmbeddedData.ReadInt32(35468); }
        public int ReadHash { get => readHash; }
        public string LinearId8 { get => linearId; }
    }

    /// <summary>
    /// One filter term: the union that joins it to the previous term, the class and field it
    /// targets, the comparison, and the values to compare against. These five can be set after
    /// construction, while the hash and id fields cannot.
    /// </summary>
    public sealed class WhereCondition : BelteRia.Bind.Interfaces.IWhere
    {
        BelteRia.Reference.Union union;
        string classId;
        string field;
        BelteRia.Reference.Equate equate;
        string[] criteria;
        readonly int readHash;
        readonly string linearId;

        public WhereCondition(BelteRia.Reference.Union union, string classId, string field, BelteRia.Reference.Equate equate, string[] criteria, int readHash = default, string linearId = "IDENTITY")
        {
            Union = union;
            ClassId = classId;
            Field = field;
            Equate = equate;
            Criteria = criteria;
            this.readHash = readHash;
            this.linearId = linearId;
        }

        public BelteRia.Reference.Union Union { get => union; set => union = value; }
        public string ClassId { get => classId; set => classId = value; }
        public string Field { get => field; set => field = value; }
        public BelteRia.Reference.Equate Equate { get => equate; set => equate = value; }
        public string[] Criteria { get => criteria; set => criteria = value; }
        public static int PcrHash { get => EmbeddedData.ReadInt32(35472); }
        public int ReadHash { get => readHash; }
        public string LinearId8 { get => linearId; }
    }

    public sealed class WhereClause<T> : BelteRia.Bind.Interfaces.IWhereClause
    {
        readonly IBinaryCodec codec;
        readonly System.Collections.ObjectModel.Collection<BelteRia.Bind.Interfaces.IWhere> clause;

        /// <summary>
        /// codec must be assigned before the Add call below, because Add reads it to resolve the
        /// type descriptor.
        /// </summary>
        public WhereClause(IBinaryCodec codec, string fieldName, BelteRia.Bind.Interfaces.IFilter filter)
        {
            this.codec = codec;
            clause = new();
            this.Add<T>((BelteRia.Reference.Union)EmbeddedData.ReadInt32(35484), fieldName, filter);
        }

        public System.Collections.Generic.IEnumerable<BelteRia.Bind.Interfaces.IWhere> Clause { get => clause; }

        /// <summary>
        /// Resolution runs in a fixed chain: TU's static PcrHash property, its value, a descriptor
        /// obtained through the codec for that hash, then the named field in that descriptor. Each
        /// step throws IncidentException with its own lookup key when it yields null, so nothing is
        /// added unless all four steps succeed.
        /// </summary>
        public void Add<TU>(BelteRia.Reference.Union union, string fieldName, BelteRia.Bind.Interfaces.IFilter filter)
        {
            // The property is looked up by the name of IdentityRef.PcrHash, so TU must expose a
            // property with exactly that name that matches the binding flags.
            var pcrHashProperty = typeof(TU).GetProperty(nameof(IdentityRef.PcrHash), (System.Reflection.BindingFlags)EmbeddedData.ReadInt32(35476));
            if (pcrHashProperty == null)
                throw new IncidentException(IdentityFactory.Lookup("IFR5ONIS"), Array.Empty<string>());

            // A null target and no index arguments, which is how a static property is read.
            var pcrHash = pcrHashProperty.GetValue(null, null);
            if (pcrHash == null)
                throw new IncidentException(IdentityFactory.Lookup("BUFR3L4V"), Array.Empty<string>());

            var historicArray = BindingBaseFind.Invoke(BinaryCodecContracts.Invoke(codec), (int)pcrHash);
            if (historicArray == null)
                throw new IncidentException(IdentityFactory.Lookup("9BMDOKSN"), Array.Empty<string>());

            var fieldProperty = ProgramDescriptorFind.Invoke(historicArray, fieldName);
            if (fieldProperty == null)
                throw new IncidentException(IdentityFactory.Lookup("MO9ZADFP"), Array.Empty<string>());

            // The class id and field name come from the resolved descriptor and field, not from
            // the caller's fieldName string; the comparison and the criteria both come from the
            // filter.
            clause.Add(new WhereCondition(union, ProgramDescriptorClassId.Invoke(historicArray), FieldDescriptor4Name.Invoke(fieldProperty), FilterEquate.Invoke(filter), FilterCriteria.Invoke(filter), EmbeddedData.ReadInt32(35480), "IDENTITY"));
        }
    }

    /// <summary>
    /// Stores the given byte array by reference, so later changes the caller makes to that array
    /// show through Binary.
    /// </summary>
    public sealed class WriteOperation : BelteRia.Bind.Interfaces.IWrite
    {
        int pcr;
        byte[] binary;
        readonly int readHash;
        readonly string linearId;

        public WriteOperation(int pcr, byte[] binary, int readHash = default, string linearId = "IDENTITY")
        {
            Pcr = pcr;
            Binary = binary;
            this.readHash = readHash;
            this.linearId = linearId;
        }

        public int Pcr { get => pcr; set => pcr = value; }
        public byte[] Binary { get => binary; set => binary = value; }
        public static int PcrHash { get => EmbeddedData.ReadInt32(35488); }
        public int ReadHash { get => readHash; }
        public string LinearId8 { get => linearId; }
    }

    /// <summary>
    /// Keeps the write and delete sequences exactly as given, without enumerating them, so a lazy
    /// sequence runs only when a consumer iterates it.
    /// </summary>
    public sealed class WriteBatch : BelteRia.Bind.Interfaces.IWriteApi
    {
        System.Collections.Generic.IEnumerable<BelteRia.Bind.Interfaces.IWrite> writes;
        System.Collections.Generic.IEnumerable<BelteRia.Bind.Interfaces.IDelete> deletes;
        BelteRia.Acid.Interfaces.IContinuum continuum;
        readonly int readHash;
        readonly string linearId;

        public WriteBatch(System.Collections.Generic.IEnumerable<BelteRia.Bind.Interfaces.IWrite> writes, System.Collections.Generic.IEnumerable<BelteRia.Bind.Interfaces.IDelete> deletes, BelteRia.Acid.Interfaces.IContinuum continuum, int readHash = default, string linearId = "IDENTITY")
        {
            Writes = writes;
            Deletes = deletes;
            Continuum = continuum;
            this.readHash = readHash;
            this.linearId = linearId;
        }

        public System.Collections.Generic.IEnumerable<BelteRia.Bind.Interfaces.IWrite> Writes { get => writes; set => writes = value; }
        public System.Collections.Generic.IEnumerable<BelteRia.Bind.Interfaces.IDelete> Deletes { get => deletes; set => deletes = value; }
        public BelteRia.Acid.Interfaces.IContinuum Continuum { get => continuum; set => continuum = value; }
        public static int PcrHash { get => EmbeddedData.ReadInt32(35492); }
        public int ReadHash { get => readHash; }
        public string LinearId8 { get => linearId; }
    }

    public static class ThreadLocalBuffers
    {
        /// <summary>
        /// Each thread gets its own copy of this field, starting as null; a field initializer would
        /// run only once, which is why creation happens lazily below.
        /// </summary>
        [System.ThreadStatic]
        static byte[] threadBuffer;

        public static byte[] GetThreadBuffer()
        {
            var buffer = threadBuffer;
            if (buffer == null)
            {
                // Created once per thread; every later call on the same thread returns this same
                // array, so two uses on one thread share its contents.
                buffer = BufferFactory.Create(GZipPayloadCompression.Get(EmbeddedData.ReadInt32(35496)));
                threadBuffer = buffer;
            }
            return buffer;
        }
    }
}
