/*
 * Collects the running totals of one proposed import for a program and discovery id pair, and
 * keeps a key cache that catches records whose key and write hash conflict. Callers set the
 * counters and add to Errors directly. Cached is called per record and keeps two lists of the same
 * entries: one in the entries' own order and one in FeatureComparer order. Each list stays sorted
 * only because entries go in at the positions binary search reports. Hashed only queries the
 * second list, and the CompareTo methods let proposals be sorted by two keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BelteRia.Bind.Silicon;
using BelteRia.Identity;

namespace Ledger
{
    
    internal sealed partial class Proposal : IImportSummary, IComparable, IComparable<IImportSummary>
    {
        private readonly ShortId _programId;
        private readonly ShortId _discoveryId;
        private readonly IProgramDescriptor _contract;
        private readonly IElementRegistry _compose;
        private int _length;
        private int _unchanged;
        private int _inserts;
        private int _updates;
        private int _duplicates;
        /// <summary>
        /// Entries in their default comparison order. List.BinarySearch here uses the default
        /// comparer, so every insert must use a position it reported.
        /// </summary>
        private readonly List<IKeyHolder> _sorted = new List<IKeyHolder>();
        /// <summary>
        /// The same kind of entries ordered by FeatureComparer. Inserting anywhere other than a
        /// reported position would make later searches return wrong indexes.
        /// </summary>
        private readonly List<IKeyHolder> _hashed = new List<IKeyHolder>();
        private readonly FeatureComparer _comparer = new FeatureComparer();
        private readonly List<IRecordHeader> _errors = new List<IRecordHeader>();

        /// <summary>
        /// Short form that leaves Contract and Compose null.
        /// </summary>
        public Proposal(ShortId programId, ShortId discoveryId)
        {
            _programId = programId;
            _discoveryId = discoveryId;
        }

        public Proposal(ShortId programId, ShortId discoveryId, IProgramDescriptor contract, IElementRegistry compose)
        {
            _programId = programId;
            _discoveryId = discoveryId;
            _contract = contract;
            _compose = compose;
        }

        public ShortId ProgramId
        {
            get
            {
                return _programId;
            }
        }

        public ShortId DiscoveryId
        {
            get
            {
                return _discoveryId;
            }
        }

        
        public IProgramDescriptor Contract
        {
            
            get
            {
                return _contract;
            }
        }

       
        public IElementRegistry Compose
        {
            
            get
            {
                return _compose;
            }
        }

        public int Length
        {
            get
            {
                return _length;
            }
            set
            {
                _length = value;
            }
        }

        public ICollection<IRecordHeader> Errors
        {
            get
            {
                return _errors;
            }
        }

        public int Unchanged
        {
            get
            {
                return _unchanged;
            }
            set
            {
                _unchanged = value;
            }
        }

        public int Inserts
        {
            get
            {
                return _inserts;
            }
            set
            {
                _inserts = value;
            }
        }

        public int Updates
        {
            get
            {
                return _updates;
            }
            set
            {
                _updates = value;
            }
        }

        public int Duplicates
        {
            get
            {
                return _duplicates;
            }
            set
            {
                _duplicates = value;
            }
        }

        /// <summary>
        /// Searches both lists for the key and hash pair. Depending on the two search results, it
        /// adds the entry, returns a key taken from a cached entry, or throws an IncidentException
        /// when the lists disagree about the pair.
        /// </summary>
        public string Cached(string primaryKey, int writeHash)
        {
            var value = new CacheEntry2(primaryKey, writeHash);
            var num1 = _sorted.BinarySearch(value);
            var num2 = SearchHashed(value);

            // For a miss, List.BinarySearch returns the bitwise complement of the insertion index,
            // so ~num1 and ~num2 recover where the entry keeps each list sorted. Both inserts
            // happen together here so the lists stay in step.
            if (num1 < EmbeddedData.ReadInt32(9392))
            {
                if (num2 < EmbeddedData.ReadInt32(9396))
                {
                    _sorted.Insert(~num1, value);
                    _hashed.Insert(~num2, value);

                    return primaryKey;
                }
            }

            if (num1 < EmbeddedData.ReadInt32(9400))
            {
                var contract = ProposalContract.Invoke(this);
            
    // The object from ProposalContract.Invoke must exist before its flag can be read; a null
    // result is reported as an incident instead of a null dereference.
    if (contract == null) { throw new IncidentException(IdentityFactory.Format("IA8160LQ"), Array.Empty<string>()); }
    // The flag read from that object chooses between returning the key held by the hashed-list
    // entry at num2 and recording the entry in the sorted list only.
    if ((ProgramDescriptorComposite.Read(contract) ? 1 : 0) == EmbeddedData.ReadInt32(9404))
                {
                    return KeyHolderPrimaryKey.Read(_hashed[num2]);
                }

                // Only the sorted list grows here, so from this point the two lists can hold
                // different numbers of entries.
                _sorted.Insert(~num1, value);

                return primaryKey;
            }

            // Remaining cases: depending on the hashed-list search result, either throw at once,
            // or require that the sorted entry at num1 equals the hashed entry at num2.
            if (num2 < EmbeddedData.ReadInt32(9408))
            {
                throw new IncidentException(IdentityFactory.Format("HD1037IT"), Array.Empty<string>());
            }
            else
            {
                if (!_sorted[num1].Equals(_hashed[num2]))
                {
                    throw new IncidentException(IdentityFactory.Format("DD1035IF"), Array.Empty<string>());
                }
            }

            return primaryKey;
        }

        /// <summary>
        /// Formats the id to text with IdFormatter and returns the raw search result on the hashed
        /// list, so a miss comes back as the complement of an insertion index, not as an error.
        /// </summary>
        public int Hashed(ShortId linearId, int hash)
        {
            return SearchHashed(new CacheEntry2(IdFormatter.Format(linearId), hash));
        }

        
        /// <summary>
        /// Casts through ProposalConverter and leaves the ordering to ComparableCompareTo. Anything that
        /// does not cast raises ArgumentException.
        /// </summary>
        public int CompareTo(object value)
        {
            var summary = ProposalConverter.Cast(value);
            
    if (summary == null) { throw new ArgumentException("Argument must implement IPropose"); }
    return ComparableCompareTo.Invoke(this, summary);
        }

        /// <summary>
        /// Orders by the first key pair and uses the second pair only to break a tie. A null
        /// argument returns a fixed value from embedded data instead of throwing.
        /// </summary>
        public int CompareTo(IImportSummary other)
        {
            if (other == null)
            {
                return EmbeddedData.ReadInt32(9412);
            }

            var first = ImportSummaryProgramId.Invoke(this);
            var num = first.Key.CompareTo(ImportSummaryProgramId.Read(other).Key);

            if (num == 0)
            {
                var second = ImportSummaryDiscoveryId.Invoke(this);
                return second.Key.CompareTo(ImportSummaryDiscoveryId.Read(other).Key);
            }

            return num;
        }

        /// <summary>
        /// The hashed list was built only from positions this method reported, so it must keep
        /// using the same FeatureComparer instance order.
        /// </summary>
        private int SearchHashed(IKeyHolder entry)
        {
            return _hashed.BinarySearch(entry, _comparer);
        }
    }
}
