/*
 * Only interfaces are declared here, so every rule comes from signatures. The planner hands out
 * values that its own later calls take back: Bind yields an IElement that Connect needs to build
 * an IContractNode, and CreateRevision yields a transaction record that Operate and Remove accept.
 */
using BelteRia.Identity;
using BelteRia.Reference;
using System;
using System.Collections.Generic;
using System.Globalization;

#nullable enable

namespace Ledger {
    /// <summary>
    /// Inherits IQuadTuple closed over three string sequences, a record-source sequence and a
    /// descriptor sequence, so an implementer must satisfy that base as well as the members below.
    /// </summary>
    public interface IQueryPlanner
        : IQuadTuple<IEnumerable<string>,
            IEnumerable<string>, IEnumerable<string>,
            IEnumerable<IRecordSource2>,
            IEnumerable<IDescriptor>> {
        ShortId GetIdentity();
        long Ticks();
        CultureInfo Culture();
        bool IsReadOnly();
        bool IsEnabled();

        #region Mount Program
        IEnumerable<IEntityCursor> GetItems();
        IEntityCursor FindItem(string p0);
        string Resolve(string p0);
        string Normalize(string p0);
        string Format(string p0);
        #endregion

        #region Mount Feed
        void Reset();
        BindPath Schedule(
            long p0, long p1, long p2, bool p3);
        /// <summary>
        /// Transform and the three Apply overloads declare nullable results, so a caller must
        /// handle null; Wrap, Unwrap, Build and Compose declare none.
        /// </summary>
        IRecordSource2? Transform(
            IRecordSource2 p0);
        IDescriptor? Apply(
            IDescriptor p0);
        IDescriptor? Apply(
            string p0, string p1);
        IDescriptor? Apply(ShortId p0);
        IRecordSource2 Wrap(IRecordSource2 p0);
        IDescriptor Unwrap(IDescriptor p0);
        IRecordSource2 Build(string p0, string p1);
        IDescriptor Compose(
            string p0, string p1);
        IElement Bind(
            IEntityCursor p0, string p1, string p2);
        IContractNode Connect(IElement p0,
            ShortId p1, string p2, PhaseKind p3,
            Fusion p4, Primitive p5, Cardinality p6,
            OrphanKind p7);
        IOperationBatch Operate(ITransactionRecord p0,
            OperationType p1);
        void Flush();
        #endregion

        void Clear();

        void Clear(IEnumerable<IRecordSource> p0);
        event EventHandler<ApplianceChangeArgs>?
            Changed;
        void RaiseChanged(ApplianceChangeArgs p0);
        IEnumerable<IRevisionedProgram> GetAll();
        IEnumerable<ITransactionRecord> GetRevisions();
        /// <summary>
        /// Both overloads declare a nullable record, which must be checked before it is passed to
        /// Operate or Remove.
        /// </summary>
        ITransactionRecord? CreateRevision(DateTime p0, ShortId p1);
        ITransactionRecord? CreateRevision(DateTime p0);
        void Remove(ITransactionRecord p0, ShortId p1);
        void Remove(ITransactionRecord p0);

        IEnumerable<IRecordSource> Search(string p0, bool p1 = false);

        IEnumerable<IRecordSource> SearchPaged(string p0,
            bool p1 = false, int p2 = 1);
    }

    internal interface IFieldDescriptor2 {
        IExtractorNode Feed {
            get;
        }
        IContractNode Field {
            get;
        }
        int Ordinal {
            get;
        }
        Primitive Primitive {
            get;
        }
        string Name {
            get;
        }
        bool Reference {
            get;
        }
        bool Collection {
            get;
        }
        bool Required {
            get;
        }
        ICursor Method {
            get;
        }
        /// <summary>
        /// Owner is the only settable member, so a descriptor can be reassigned to another owner
        /// while everything else stays read-only through this interface.
        /// </summary>
        IFieldDescriptor3 Owner {
            get;
            set;
        }
    }

    internal interface IBufferReader {
        /// <summary>
        /// An ArraySegment is a view over the given array, not a copy, so later writes to that
        /// array show through the result.
        /// </summary>
        ArraySegment<byte> ReadSegment(byte[] p0, int p1, out int p2);
    }
}
