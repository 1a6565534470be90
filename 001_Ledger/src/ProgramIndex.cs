/*
 * Keeps a three-level index in which a ProgramIndex holds ProgramEntry2 nodes, each ProgramEntry2
 * holds ElementEntry nodes, and each ElementEntry holds RecordEntry nodes that are returned as
 * IVersionCursor. Every level stores its children in a PartitionNode. Lookups pass a KeyWrapper to
 * Find, and inserts pass a new entry to AddOrSplit and cast the returned object to the next
 * level's interface. TransactionJob collects transitions, waits on a gate unless the caller's
 * transaction key matches its own header key, and groups record headers into ElementCommit scopes
 * held in a sorted list. It then commits or rolls those scopes back according to its Acidity, and
 * Release must be called to let a waiting Transition continue.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger
{
        /// <summary>
        /// Top level of the index, keyed by program key, and the only entry point that walks all
        /// three levels.
        /// </summary>
        public sealed class ProgramIndex : IProgramStore
        {
                readonly ICapacityInfo _programs;

                public ProgramIndex()
                {
                        // The node's PriorityLevel2 and boolean flag come from embedded data at
                        // construction, so every ProgramIndex is built with the same settings.
                        _programs = new PartitionNode((PriorityLevel2)EmbeddedData.ReadInt32(40148), EmbeddedData.ReadInt32(40152) != 0);
                }

                /// <summary>
                /// Always builds a new ProgramEntry2 and returns whatever AddOrSplit yields, cast
                /// to IElementTable; a result of another type throws InvalidCastException here.
                /// </summary>
                public IElementTable Insert(long programKey) => (IElementTable)_programs.AddOrSplit(new ProgramEntry2(programKey));

                public IElementTable Find(long programKey) => (IElementTable)_programs.Find(new KeyWrapper(programKey));

                /// <summary>
                /// Find-or-insert at the program level, then the same at the element level through
                /// the program's Ensure. The record level is never touched, so the result is the
                /// element's record table.
                /// </summary>
                public ITreeIndex Ensure(long programKey, long elementKey)
                {
                        IElementTable @this = Find(programKey);
                        // A null from Find is treated as "not present", so only this branch
                        // creates the program node.
                        if (@this == null) @this = Insert(programKey);
                        return @this.Ensure(elementKey);
                }

                public void Insert(long programKey, long elementKey, long recordKey, IOperationRecord version)
                {
                        // Calls Insert rather than Find or Ensure at each level, then adds the
                        // version to the cursor returned by the record level.
                        Insert(programKey).Insert(elementKey).Insert(recordKey).Insert(version);
                }

                /// <summary>
                /// Read-only walk that returns null at the first missing level and inserts nothing.
                /// </summary>
                public IVersionCursor Find(long programKey, long elementKey, long recordKey)
                {
                        IElementTable @this = Find(programKey);
                        if (@this == null) return null;
                        ITreeIndex index = @this.Find(elementKey);
                        return index == null ? null : index.Find(recordKey);
                }
        }

        /// <summary>
        /// Element-level node that owns the record table for one element key and orders itself by
        /// that key.
        /// </summary>
        public sealed class ElementEntry : ITreeIndex, IBalance, IComparable, IComparable<IBalance>
        {
                readonly ICapacityInfo _records;
                private readonly long _key;

                public ElementEntry(long key)
                {
                        // Reads its own embedded settings, separate from the program and element
                        // levels.
                        _records = new PartitionNode((PriorityLevel2)EmbeddedData.ReadInt32(40160), EmbeddedData.ReadInt32(40164) != 0);
                        _key = key;
                }

                public long Key => _key;

                /// <summary>
                /// Wraps the record key in a new RecordEntry and casts the AddOrSplit result to
                /// IVersionCursor.
                /// </summary>
                public IVersionCursor Insert(long recordKey) => (IVersionCursor)_records.AddOrSplit(new RecordEntry(recordKey));

                public IVersionCursor Find(long recordKey) => (IVersionCursor)_records.Find(new KeyWrapper(recordKey));

                /// <summary>
                /// A null argument also reaches the throw, because `as` yields null, unlike
                /// CompareTo(IBalance), which returns a fixed value for null.
                /// </summary>
                public int CompareTo(object value)
                {
                        IBalance other = value as IBalance;
                        if (other != null) return CompareTo(other);
                        throw new Exception("Argument must implement IBalance");
                }

                public int CompareTo(IBalance other)
                {
                        // A null IBalance gets a fixed result read from embedded data instead of
                        // an exception.
                        if (other == null) return EmbeddedData.ReadInt32(40156);
                        long x = Key;
                        // Ordering is numeric on Key, so an entry with key 3 compared to one with
                        // key 7 gives a negative result.
                        return x.CompareTo(other.Key);
                }
        }

        /// <summary>
        /// Program-level node that owns the element table for one program key.
        /// </summary>
        public sealed class ProgramEntry2 : IElementTable, IBalance, IComparable, IComparable<IBalance>
        {
                readonly ICapacityInfo _elements;

                public ProgramEntry2(long key)
                {
                        _elements = new PartitionNode((PriorityLevel2)EmbeddedData.ReadInt32(40268), EmbeddedData.ReadInt32(40272) != 0);
                        Key = key;
                }

                public long Key { get; }

                public ITreeIndex Insert(long elementKey) => (ITreeIndex)_elements.AddOrSplit(new ElementEntry(elementKey));

                public ITreeIndex Find(long elementKey) => (ITreeIndex)_elements.Find(new KeyWrapper(elementKey));

                /// <summary>
                /// Find-or-insert for one element key, and the second step of ProgramIndex.Ensure.
                /// </summary>
                public ITreeIndex Ensure(long elementKey)
                {
                        ITreeIndex result = Find(elementKey);
                        if (result == null) result = Insert(elementKey);
                        return result;
                }

                public int CompareTo(object value)
                {
                        IBalance other = value as IBalance;
                        if (other != null) return CompareTo(other);
                        throw new Exception("Argument must implement IBalance");
                }

                /// <summary>
                /// Same null and numeric-key rules as ElementEntry.CompareTo, with its own embedded
                /// null result.
                /// </summary>
                public int CompareTo(IBalance other)
                {
                        if (other == null) return EmbeddedData.ReadInt32(40264);
                        long x = Key;
                        return x.CompareTo(other.Key);
                }
        }

        /// <summary>
        /// Runs one transaction, keeps the ElementCommit scopes it opens until Commit or Destruct,
        /// and is identified and ordered by its transaction header Name.
        /// </summary>
        public sealed class TransactionJob : ITransactionScope, IComparable, IComparable<ITransactionScope>, IEquatable<ITransactionScope>
        {
                /// <summary>
                /// Gate for Transition, whose initial state comes from embedded data. Release sets
                /// it and nothing in this class resets it, so once released, later waits pass at
                /// once.
                /// </summary>
                readonly ManualResetEventSlim _released;
                /// <summary>
                /// Grows with every Transition call and is never cleared here. The same collection
                /// object is handed to Transaction.Transitions.
                /// </summary>
                readonly Collection<ITransitionState> _transitions;
                /// <summary>
                /// Kept sorted by inserting at the complement of a failed BinarySearch, which the
                /// next BinarySearch needs in order to find scopes.
                /// </summary>
                private readonly List<IElementScope> _commits;
                Acidity _acidity;
                readonly ITransactionDefinition _transaction;

                public TransactionJob(ITransactionDefinition transaction)
                {
                        _released = new ManualResetEventSlim(EmbeddedData.ReadInt32(40260) != 0);
                        _transitions = new Collection<ITransitionState>();
                        _commits = new List<IElementScope>();
                        _transaction = transaction;
                }

                public Acidity Acidity
                {
                        get => _acidity;
                        set => _acidity = value;
                }

                public ITransactionDefinition Transaction => _transaction;

                /// <summary>
                /// The transition is recorded and Acidity is reset before any checks, so even an
                /// early return leaves the transition in the list.
                /// </summary>
                public void Transition(IProgramStore concurrency, ITransitionState transition, long transactionKey, CancellationToken cancellation)
                {
                        _transitions.Add(transition);
                        Transaction.Transitions = _transitions;
                        Acidity = (Acidity)EmbeddedData.ReadInt32(40168);
                        if ((int)transition.Continuum.Acidity == EmbeddedData.ReadInt32(40172)) return;
                        // Only a caller whose key differs from the header key blocks here.
                        // Cancellation makes Wait throw OperationCanceledException, which the
                        // IncidentException handler below does not catch.
                        if (transactionKey.CompareTo(Transaction.Revision.Counter) != 0) _released.Wait(cancellation);
                        // Checks the Acidity set just above and, on a match, discards all open
                        // scopes without processing this transition.
                        if ((int)Acidity == EmbeddedData.ReadInt32(40176))
                        {
                                Destruct();
                                Acidity = (Acidity)EmbeddedData.ReadInt32(40180);
                                return;
                        }
                        try
                        {
                                Acidity state = transition.Continuum.Acidity;
                                switch (state)
                                {
                                        case Acidity.Active:
                                        case Acidity.Prepared:
                                        case Acidity.Committing:
                                        {
                                                foreach (ITransitionState pending in _transitions)
                                                {
                                                        try
                                                        {
                                                                foreach (IProgramElement element in pending.Fragments)
                                                                foreach (IRecordHeader header in element.Instructions)
                                                                {
                                                                        // The break leaves only the record loop, so each
                                                                        // remaining element also stops at its first record;
                                                                        // the cancellation check after the loops then
                                                                        // decides the outcome.
                                                                        if (cancellation.IsCancellationRequested) break;
                                                                        // Ensure creates missing program and element nodes
                                                                        // in the shared store even if the transaction is
                                                                        // later rolled back.
                                                                        IElementScope commit = new ElementCommit(element.ProgramKey, element.ElementKey, concurrency.Ensure(element.ProgramKey, element.ElementKey));
                                                                        // BinarySearch returns the index of an equal scope,
                                                                        // or the complement of the insertion point. For
                                                                        // example, a new scope sorting between items 0 and 1
                                                                        // yields ~1, and ~(~1) puts it at index 1.
                                                                        int position = _commits.BinarySearch(commit);
                                                                        if (position >= EmbeddedData.ReadInt32(40184))
                                                                        {
                                                                                // Reuses the existing scope, so all records for one
                                                                                // program and element pair share one ElementCommit.
                                                                                commit = _commits[position];
                                                                        }
                                                                        else
                                                                        {
                                                                                _commits.Insert(~position, commit);
                                                                        }
                                                                        RecordOperation record = new RecordOperation(header, transactionKey);
                                                                        commit.Concurrency(record);
                                                                        // The index is read from the scope after the add, so
                                                                        // the record carries the value commit.Index has at
                                                                        // that point.
                                                                        record.Index = commit.Index;
                                                                }
                                                        }
                                                        catch (IncidentException incident)
                                                        {
                                                                // Marks both the job and the transition header,
                                                                // fails the pending transition, and leaves the loop
                                                                // so the Acidity set after the try is skipped.
                                                                Acidity = (Acidity)EmbeddedData.ReadInt32(40188);
                                                                transition.Continuum.Acidity = (Acidity)EmbeddedData.ReadInt32(40192);
                                                                pending.Fail(incident);
                                                                break;
                                                        }
                                                        Acidity = (Acidity)EmbeddedData.ReadInt32(40196);
                                                }
                                                // Cancellation always discards the work. Otherwise
                                                // only one Acidity value leads to Commit, and any
                                                // other value rolls back.
                                                if (cancellation.IsCancellationRequested)
                                                {
                                                        Destruct();
                                                        if ((int)Acidity != EmbeddedData.ReadInt32(40200)) Acidity = (Acidity)EmbeddedData.ReadInt32(40204);
                                                }
                                                else if ((int)Acidity == EmbeddedData.ReadInt32(40208))
                                                {
                                                        Commit();
                                                        Acidity = (Acidity)EmbeddedData.ReadInt32(40212);
                                                }
                                                else Destruct();
                                                break;
                                        }
                                        // An aborted transition rolls back everything gathered so
                                        // far, including scopes from earlier calls.
                                        case Acidity.Aborted:
                                                Destruct();
                                                Acidity = (Acidity)EmbeddedData.ReadInt32(40216);
                                                break;
                                        default:
                                                // Any state other than the four handled ones becomes
                                                // an IncidentException that carries the header name
                                                // and the state text. The handler below catches it,
                                                // so it never leaves Transition.
                                                ShortId code = IdentityFactory.Create("X802J704");
                                                ShortId illegalState = IdentityFactory.Create(transition.Continuum.RevisionId);
                                                string[] args = new string[EmbeddedData.ReadInt32(40220)];
                                                args[EmbeddedData.ReadInt32(40224)] = transition.Continuum.Acidity.ToString();
                                                throw new IncidentException(code, illegalState, args);
                                }
                        }
                        catch (IncidentException x)
                        {
                                Acidity = (Acidity)EmbeddedData.ReadInt32(40228);
                                Transaction.Fail(x);
                        }
                }

                public void Release() => _released.Set();

                /// <summary>
                /// Commits scopes in list order.
                /// </summary>
                void Commit()
                {
                        try
                        {
                                foreach (IElementScope commit in _commits) commit.Flush();
                                _commits.Clear();
                        }
                        catch
                        {
                                // If a scope fails, Acidity is set and the exception rethrown
                                // before Clear, so the scopes already committed stay in _commits.
                                Acidity = (Acidity)EmbeddedData.ReadInt32(40232);
                                throw;
                        }
                        Acidity = (Acidity)EmbeddedData.ReadInt32(40236);
                }

                /// <summary>
                /// Rolls back and drops every open scope, then empties each recorded transition's
                /// elements so a later pass has no records to gather.
                /// </summary>
                void Destruct()
                {
                        foreach (IElementScope commit in _commits) commit.Cancel();
                        _commits.Clear();
                        foreach (ITransitionState transition in _transitions)
                        {
                                transition.Fragments = new Collection<IProgramElement>();
                        }
                }

                public override bool Equals(object obj) => Equals(obj as ITransactionScope);

                /// <summary>
                /// A null argument yields a fixed embedded result. Otherwise equality is an ordinal
                /// match of the header Names.
                /// </summary>
                public bool Equals(ITransactionScope other)
                {
                        if (other == null) return EmbeddedData.ReadInt32(40244) != 0;
                        return string.CompareOrdinal(Transaction.Revision.ConsensusProgram, other.Transaction.Revision.ConsensusProgram) == EmbeddedData.ReadInt32(40240);
                }

                /// <summary>
                /// Hashes the same Name that Equals compares, so equal jobs hash alike.
                /// </summary>
                public override int GetHashCode() => ByteHelper.Hash(Transaction.Revision.ConsensusProgram);

                public static bool operator ==(TransactionJob a, TransactionJob b) => a is null ? b is null : a.Equals(b);

                /// <summary>
                /// Defined by comparing the result of == to an embedded value.
                /// </summary>
                public static bool operator !=(TransactionJob a, TransactionJob b) => (a == b ? 1 : 0) == EmbeddedData.ReadInt32(40248);

                /// <summary>
                /// Unlike CompareTo(ITransactionScope), a null here returns its own embedded value,
                /// and non-scope arguments throw.
                /// </summary>
                public int CompareTo(object value)
                {
                        if (value == null) return EmbeddedData.ReadInt32(40252);
                        if (value is ITransactionScope other) return CompareTo(other);
                        throw new Exception("Argument must implement ITxJob");
                }

                /// <summary>
                /// Ordinal comparison orders by character code, so "B" sorts before "a" because 66
                /// is less than 97.
                /// </summary>
                public int CompareTo(ITransactionScope other)
                {
                        if (other != null) return string.CompareOrdinal(Transaction.Revision.ConsensusProgram, other.Transaction.Revision.ConsensusProgram);
                        return EmbeddedData.ReadInt32(40256);
                }
        }
}
