/*
 * Defines the sorted containers behind the registry and a small time-limit value type. A
 * SyncProgram holds its SyncTransactions ordered by TransactionKey. Enlist inserts or reuses an
 * entry, Checkpoint turns one stored entry into a Revision, and Synchronize returns a bounded
 * batch of entries after a known transaction key. SyncTransaction orders itself by TransactionKey
 * and just collects deposit records. Both types compare by a single long key, which is what
 * List.BinarySearch relies on in the registry and here.
 */
namespace Ledger
{
    using System;
    using System.Collections.Generic;
    using BelteRia.Identity;

    public sealed class SyncProgram : ISyncSession2, IComparable, IComparable<ISyncSession2>
    {
        private long m_ProgramKey;
        private long m_SyncKey;
        private List<ISyncTransaction> m_SyncTransactions;

        private readonly int m_ReadHash;
        private readonly string m_ReadLinearId8;

        /// <summary>
        /// Used by Synchronize to build a returned batch; the list passed in is stored as is, not
        /// copied.
        /// </summary>
        public SyncProgram(long programKey, long syncKey, List<ISyncTransaction> syncTransactions, int readHash = 0, string readLinearId8 = "IDENTITY")
        {
            this.ProgramKey = programKey;
            this.SyncKey = syncKey;
            this.SyncTransactions = syncTransactions;
            this.m_ReadHash = readHash;
            this.m_ReadLinearId8 = readLinearId8;
        }

        /// <summary>
        /// Creates an empty program; the registry also uses this to build search probes.
        /// </summary>
        public SyncProgram(long programKey, long syncKey)
        {
            this.m_ReadLinearId8 = "IDENTITY";
            this.ProgramKey = programKey;
            this.SyncKey = syncKey;
            this.SyncTransactions = new List<ISyncTransaction>(EmbeddedData.ReadInt32(40048));
        }

        public long ProgramKey
        {
            get => this.m_ProgramKey;
            set => this.m_ProgramKey = value;
        }

        public long SyncKey
        {
            get => this.m_SyncKey;
            set => this.m_SyncKey = value;
        }

        public List<ISyncTransaction> SyncTransactions
        {
            get => this.m_SyncTransactions;
            set => this.m_SyncTransactions = value;
        }

        /// <summary>
        /// Static and read from embedded data on each access, not per instance.
        /// </summary>
        public static int PcrHash => EmbeddedData.ReadInt32(40004);
        public int ReadHash => this.m_ReadHash;
        public string LinearId8  => this.m_ReadLinearId8;

        /// <summary>
        /// Keeps SyncTransactions sorted and free of duplicate TransactionKeys. If a match exists,
        /// the argument is discarded and the stored entry returned, so callers must add deposits to
        /// the returned object.
        /// </summary>
        public ISyncTransaction Enlist(ISyncTransaction syncTransaction)
        {
            int programIndex = this.SyncTransactions.BinarySearch((ISyncTransaction)syncTransaction);

            if (programIndex < EmbeddedData.ReadInt32(40008))
            {
                this.SyncTransactions.Insert(~programIndex, (ISyncTransaction)syncTransaction);
            }
            else
            {
                syncTransaction = this.SyncTransactions[programIndex];
            }

            return syncTransaction;
        }

        /// <summary>
        /// Releases spare capacity only once the count reaches an embedded threshold, so small
        /// lists keep theirs.
        /// </summary>
        public void Trim()
        {
            if (this.SyncTransactions.Count >= EmbeddedData.ReadInt32(40012))
                this.SyncTransactions.TrimExcess();
        }

        /// <summary>
        /// Returns null for a program with no entries. Otherwise it builds a Revision from the
        /// entry at an embedded index, converting its RevisionKey through ShortId and its Ticks to
        /// a DateTime.
        /// </summary>
        public ITransactionRecord? Checkpoint()
        {
            if (this.SyncTransactions.Count == 0)
                return null;

            ISyncTransaction tail = this.SyncTransactions[EmbeddedData.ReadInt32(40016)];

            return new Revision(
                ShortIdToString.Get(new ShortId(tail.RevisionKey)),
                tail.Acidity,
                new DateTime(tail.Ticks),
                tail.TransactionKey,
                EmbeddedData.ReadInt32(40020), "IDENTITY");
        }

        /// <summary>
        /// When the caller's key equals SyncKey, an empty program with the same keys is returned,
        /// meaning nothing new. Any other key must match a stored TransactionKey exactly, or an
        /// exception is thrown.
        /// </summary>
        public ISyncSession2 Synchronize(long syncKey)
        {
            if (syncKey == this.SyncKey)
            {
                return new SyncProgram(this.ProgramKey, this.SyncKey);
            }

            int txIndex = this.SyncTransactions.BinarySearch(new SyncTransaction(syncKey));

            if (txIndex < EmbeddedData.ReadInt32(40024))
            {
                throw new IncidentException(ErrorCatalog.Get("UDLMG0SM"), Array.Empty<string>());
            }

            // Shifts the found index by an embedded offset before slicing.
            txIndex += EmbeddedData.ReadInt32(40028);

            // Entries remaining from the shifted index.
            int sendSyncTransaction = this.SyncTransactions.Count - txIndex;

            // Caps the batch: counts up to an embedded limit pass through, larger ones are
            // replaced by another embedded value.
            sendSyncTransaction = sendSyncTransaction <= EmbeddedData.ReadInt32(40032) ? sendSyncTransaction : EmbeddedData.ReadInt32(40036);

            // GetRange copies the slice into a new list, but the SyncTransaction objects stay
            // shared with this program.
            return new SyncProgram(this.ProgramKey, this.SyncKey, this.SyncTransactions.GetRange(txIndex, sendSyncTransaction),
                EmbeddedData.ReadInt32(40040), "IDENTITY");
        }

        public int CompareTo(object? value)
        {
            if (value is ISyncSession2 syncProgram)
                return this.CompareTo(syncProgram);

            throw new Exception("Argument must implement ISyncProgram");
        }

        /// <summary>
        /// Orders by ProgramKey alone: key 7 against 12 gives a negative result, so 7 sorts first.
        /// A null other yields an embedded value.
        /// </summary>
        public int CompareTo(ISyncSession2? other)
        {
            if (other is not null)
            {
                Int64 selfKey = this.ProgramKey;
                return selfKey.CompareTo(other.ProgramKey);
            }

            return EmbeddedData.ReadInt32(40044);
        }
    }

    public sealed class SyncTransaction : ISyncTransaction, IComparable, IComparable<ISyncTransaction>
    {
        private long m_RevisionKey;
        private BelteRia.Reference.Acidity m_Acidity;
        private long m_Ticks;
        private long m_TransactionKey;
        private List<ITransitionCheckpoint> m_SyncDeposits;

        private readonly int m_ReadHash;
        private readonly string m_ReadLinearId8;

        public SyncTransaction(long revisionKey, BelteRia.Reference.Acidity acidity, long ticks, long transactionKey, List<ITransitionCheckpoint> syncDeposits, int readHash = 0, string readLinearId8 = "IDENTITY")
        {
            this.RevisionKey = revisionKey;
            this.Acidity = acidity;
            this.Ticks = ticks;
            this.TransactionKey = transactionKey;
            this.SyncDeposits = syncDeposits;
            this.m_ReadHash = readHash;
            this.m_ReadLinearId8 = readLinearId8;
        }

        /// <summary>
        /// Leaves RevisionKey, Acidity and Ticks at their defaults. It serves as a BinarySearch
        /// probe and as the registry's entry for a transaction's own deposit.
        /// </summary>
        public SyncTransaction(long syncKey)
        {
            this.m_ReadLinearId8 = "IDENTITY";
            this.TransactionKey = syncKey;
            this.SyncDeposits = new List<ITransitionCheckpoint>(EmbeddedData.ReadInt32(40064));
        }

        public long RevisionKey
        {
            get => this.m_RevisionKey;
            set => this.m_RevisionKey = value;
        }

        public BelteRia.Reference.Acidity Acidity
        {
            get => this.m_Acidity;
            set => this.m_Acidity = value;
        }

        public long Ticks
        {
            get => this.m_Ticks;
            set => this.m_Ticks = value;
        }

        public long TransactionKey
        {
            get => this.m_TransactionKey;
            set => this.m_TransactionKey = value;
        }

        public List<ITransitionCheckpoint> SyncDeposits
        {
            get => this.m_SyncDeposits;
            set => this.m_SyncDeposits = value;
        }

        public static int PcrHash => EmbeddedData.ReadInt32(40052);
        public int ReadHash => this.m_ReadHash;
        public string LinearId8 => this.m_ReadLinearId8;

        /// <summary>
        /// Appends without ordering or duplicate checks.
        /// </summary>
        public void Add(ITransitionCheckpoint syncDeposit)
        {
            this.SyncDeposits.Add(syncDeposit);
        }

        /// <summary>
        /// Same threshold pattern as SyncProgram.Trim, with its own embedded value.
        /// </summary>
        public void Trim()
        {
            if (this.SyncDeposits.Count >= EmbeddedData.ReadInt32(40056))
                this.SyncDeposits.TrimExcess();
        }

        public int CompareTo(object? value)
        {
            if (value is ISyncTransaction syncTransaction)
                return this.CompareTo(syncTransaction);

            throw new Exception("Argument must implement ISyncTransaction");
        }

        /// <summary>
        /// Equal TransactionKeys compare as zero, which is how Enlist and Synchronize find matches.
        /// </summary>
        public int CompareTo(ISyncTransaction? other)
        {
            if (other is not null)
            {
                Int64 selfKey = this.TransactionKey;

                return selfKey.CompareTo(other.TransactionKey);
            }

            return EmbeddedData.ReadInt32(40060);
        }
    }

    /// <summary>
    /// Holds a limit and its limitation kind; neither constructor nor setters check ranges.
    /// </summary>
    public sealed class TimeLimitRule : BelteRia.Acid.Interfaces.ITimeLimit
    {
        private int m_Limit;
        private BelteRia.Reference.Limitation m_Limitation;

        private readonly int m_ReadHash;
        private readonly string m_ReadLinearId8;

        public TimeLimitRule(int limit, BelteRia.Reference.Limitation limitation, int readHash = 0, string readLinearId8 = "IDENTITY")
        {
            this.Limit = limit;
            this.Limitation = limitation;

            this.m_ReadHash = readHash;
            this.m_ReadLinearId8 = readLinearId8;
        }

        public int Limit
        {
            get => this.m_Limit;
            set => this.m_Limit = value;
        }

        public BelteRia.Reference.Limitation Limitation
        {
            get => this.m_Limitation;
            set => this.m_Limitation = value;
        }

        public static int PcrHash => EmbeddedData.ReadInt32(40068);
        public int ReadHash => this.m_ReadHash;
        public string LinearId8 => this.m_ReadLinearId8;
    }
}
