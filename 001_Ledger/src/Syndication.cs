/*
 * Declares contracts only, with no behaviour of its own. Several data interfaces pair settable
 * fields with get-only ReadHash and LinearId8 members. ISyncSession2 gathers ISyncTransaction
 * items and hands sessions back from Synchronize. ITreeIndex maps long record keys to version
 * cursors. The internal readers share one signature shape so a caller can decode a byte buffer
 * field by field.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BelteRia.Identity;
using BelteRia.Reference;

#nullable enable
#pragma warning disable CS8981, CS1591

namespace Ledger
{
    public interface IRecordHeader
    {
        long RecordKey { get; set; }
        int Rash { get; set; }
        byte[] Hash { get; set; }
        OperationType OperationType { get; set; }
        /// <summary>
        /// ReadHash and LinearId8 have getters only, so code holding this interface can read them
        /// but never assign them.
        /// </summary>
        int ReadHash { get; }
        string LinearId8 { get; }
    }

    public interface IRowChange
    {
        int Origin { get; set; }
        string Operation { get; set; }
        IEnumerable<IKeyValueEntry> Cells { get; set; }
        int ReadHash { get; }
        string LinearId8 { get; }
    }

    public interface ISyncSession2
    {
        long ProgramKey { get; set; }
        long SyncKey { get; set; }
        List<ISyncTransaction> SyncTransactions { get; set; }
        int ReadHash { get; }
        string LinearId8 { get; }
        /// <summary>
        /// Enlist returns an ISyncTransaction, so callers receive a transaction back from the
        /// session rather than only handing one in.
        /// </summary>
        ISyncTransaction Enlist(ISyncTransaction transaction);
        void Trim();
        /// <summary>
        /// The result is nullable, so callers must handle a checkpoint that yields no record.
        /// </summary>
        ITransactionRecord? Checkpoint();
        /// <summary>
        /// Returns a session, which lets calls be chained; this contract does not say whether it is
        /// the same instance.
        /// </summary>
        ISyncSession2 Synchronize(long syncKey);
    }

    public interface IKeyValue
    {
        string Tag { get; set; }
        string Value { get; set; }
        int ReadHash { get; }
        string LinearId8 { get; }
    }

    /// <summary>
    /// Backed by a byte with Unset as 0, so default(LogState) is Unset.
    /// </summary>
    public enum LogState : byte
    {
        Unset = 0,
        Created = 1,
        Opened = 2,
        Closed = 3,
        Flushed = 4,
        Locked = 5,
        Unlocked = 6,
        Committed = 7,
        Aborted = 8,
        Recovered = 9,
    }

    /// <summary>
    /// T is covariant, so an IValueSource&lt;string&gt; can be used where an
    /// IValueSource&lt;object&gt; is expected.
    /// </summary>
    public interface IValueSource<out T>
    {
        T Produce();
    }

    public interface ITreeIndex
    {
        IVersionCursor Insert(long recordKey);
        /// <summary>
        /// Insert always returns a cursor, but Find's result is nullable, so callers must check it.
        /// </summary>
        IVersionCursor? Find(long recordKey);
    }

    public interface IPartitionInfo
    {
        ShortId ConfigurationId { get; }
        ShortId ElementId { get; }
        Uri PartitionPath { get; }
        int Modulus { get; }
    }

    internal interface IStringReader
    {
        /// <summary>
        /// Readers report the bytes consumed through bytesRead so the caller can advance; reading
        /// at offset 10 with bytesRead 4 puts the next field at 14.
        /// </summary>
        string ReadString(byte[] buffer, int offset, out int bytesRead);
    }

    public interface IReferenceInfo
    {
        ShortId Id { get; }
        IGraphNode Host { get; }
        IGraphNode? Donor { get; }
        string? Forward { get; }
        ShortId ProgramId { get; }
        Cardinality Cardinality { get; }
        AggLock AggLock { get; }
        bool Alias { get; }
        bool Circular { get; }
        bool Self { get; }
        bool Remote { get; }
        ShortId Inverse { get; }
        string? Namespace { get; }
        string? Formal { get; }
        string DataType { get; }
        IEnumerable<IPeerPair> Attributes { get; }
        bool IsCompound { get; }
        bool IsOrdered { get; }
    }

    /// <summary>
    /// Values start at 1, so default(PageOperation), which is 0, matches no named member.
    /// </summary>
    public enum PageOperation : byte
    {
        Read = 1,
        Write = 2,
        Append = 3,
        Delete = 4,
        Merge = 5,
        Split = 6,
        Scan = 7,
        Seek = 8,
        Flush = 9,
        Sync = 10,
        Reset = 11,
        Rollback = 12,
        Commit = 13,
        Abort = 14,
    }

    internal interface IIntReader
    {
        int ReadInt(byte[] buffer, int offset, out int bytesRead);
    }

    public interface IRowProjector
    {
        IEnumerable<IProgramCatalog> Project();
        IProgramCatalog Resolve(IFieldProvider provider, IKeyValueEntry entry);
    }

    public interface ITrackedSet
    {
        bool Tracked { get; }
        void Apply(IDependencyNode node, IResourceSource source, long key);
        Collection<IProgramElement> GetItems();
    }

    public interface IIncidentHolder
    {
        ITriggerDescriptor Incident { get; set; }
        int ReadHash { get; }
        string LinearId8 { get; }
    }

    internal interface IUIntReader
    {
        uint ReadUInt(byte[] buffer, int offset, out int bytesRead);
    }

    internal interface IUShortReader
    {
        ushort ReadUShort(byte[] buffer, int offset, out int bytesRead);
    }
}
