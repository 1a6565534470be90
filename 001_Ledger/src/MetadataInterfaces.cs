/*
 * Declares metadata contracts for rules, methods and contract bindings, along with a program
 * entry, a covariant pair source, a type registry keyed by int and two byte-backed enums. It also
 * declares the record source, which takes the planner's bind paths and operation batches. The
 * rule, method and binding descriptors share a read-only ReadHash and LinearId8 alongside their
 * settable properties.
 */
using BelteRia.Identity;
using BelteRia.Reference;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

#nullable enable

namespace Ledger {
    public interface IRuleDescriptor {
        string Title {
            get;
            set;
        }

        string Description {
            get;
            set;
        }

        IEnumerable<string> Pattern {
            get;
            set;
        }

        Mode Triggered {
            get;
            set;
        }
        int ReadHash { get; }
        string LinearId8 { get; }
    }
    public interface IMethodDescriptor {
        string ProgramId {
            get;
            set;
        }
        string MethodId {
            get;
            set;
        }
        string RevisionId {
            get;
            set;
        }
        int Priority {
            get;
            set;
        }
        string Name {
            get;
            set;
        }
        /// <summary>
        /// Both lists are settable as a whole, so a caller can replace the Collection instance as
        /// well as change its contents.
        /// </summary>
        Collection<IFieldDescriptor4> Signatures {
            get;
            set;
        }
        Collection<IFieldDescriptor4> Responses {
            get;
            set;
        }
        int ReadHash { get; }
        string LinearId8 { get; }
    }
    public interface IContractBinding {
        string ProgramId {
            get;
            set;
        }
        IEnumerable<IProgramDescriptor> Contracts {
            get;
            set;
        }
        Track Track {
            get;
            set;
        }
        int ReadHash { get; }
        string LinearId8 { get; }
    }

    public interface IProgramEntry {
        IProgramCatalog2 ProgramCache { get; }
        IEnumerable<IDocumentIndex> Entries { get; }
        int Weight { get; }
        int Ordinal { get; }
        Protocol Protocol { get; }
        string Namespace { get; }
        ITransactionRecord Revision { get; }
        ShortId TransactionId { get; }
        void Attach(ShortId p0);
        Collection<IProgramDescriptor> GetLinks();
        long Revised { get; }
        /// <summary>
        /// Declares a nullable index, so callers must check the result before use.
        /// </summary>
        IDocumentIndex? Lookup(IElement p0);
    }

    /// <summary>
    /// Both type parameters are covariant, so an IPairSource&lt;string, string&gt; can be used
    /// where an IPairSource&lt;object, object&gt; is expected.
    /// </summary>
    public interface IPairSource<
        out T0,
        out T1> {
        T0 GetFirst();
        T1 GetSecond();
    }

    public interface
    IRecordSource {
        IContractNode?
        GetConnector();

        string?
        GetLabel();

        IEnumerable<IOperationBatch>
        GetOperations(
            ITransactionRecord p0);

        IEnumerable<IQuotaRecord>
        GetSegments(
            BindPath p0);

        /// <summary>
        /// Follows the try pattern: the bool reports success and the quota record comes back
        /// through the out parameter.
        /// </summary>
        bool
        TryGetSegment(
            IOperationBatch p0,
            BindPath p1,
            out IQuotaRecord p2);

        bool
        IsDue(
            IOperationBatch p0,
            long p1);

        void
        Discard(
            IOperationBatch p0);
        /// <summary>
        /// Declares a nullable batch, which callers must check.
        /// </summary>
        IOperationBatch?
        TakeOperation();

        void
        Reset();

        void
        Commit();

        bool
        CanRun(
            IOperationBatch p0,
            long p1);

        int
        Count();
    }
    public interface ITypeRegistry2 {
        string Key { get; }
        /// <summary>
        /// Each int key maps to a Type; Find declares a nullable Type, so a caller must check its
        /// result.
        /// </summary>
        void RegisterType(int pcr, Type type);
        Type? Find(int pcr);
    }

    public interface IPeerPair {
        ITypeMetadata Host {
            get;
        }
        ITypeMetadata? Donor { get; }
        string? Forward { get; }
    }
    /// <summary>
    /// Values start at 1, so default(ToggleState2), which is 0, matches neither named member.
    /// </summary>
    public enum ToggleState2 : byte {
        Enabled = 1,
        Disabled = 2,
    }
    /// <summary>
    /// Implicit numbering continues from Primary, giving Secondary 2 and Tertiary 3; as with
    /// ToggleState2, 0 has no name.
    /// </summary>
    internal enum PriorityLevel : byte {
        Primary = 1,
        Secondary,
        Tertiary,
    }
}
