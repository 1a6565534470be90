/*
 * Declares the contracts of the binding layer as interfaces and byte-backed enums, with no
 * behaviour of their own. Nullable annotations are on, so a return marked with ? may be null and
 * callers must handle that case, while an unmarked return promises a non-null value. Node,
 * registry, descriptor and table interfaces trade each other's types, so an implementation must
 * fit together with the rest. The two reader interfaces are internal and can be used only inside
 * this assembly.
 */
#pragma warning disable 1591
#nullable enable

namespace Ledger
{
    /// <summary>
    /// Exposes children two ways: GetChildren, and OrderedChildren, which has its own add, clear,
    /// reverse and sort members. Direction and ReverseChildren apply to this second, ordered set.
    /// </summary>
    public interface IContractNode : IKeyedItem
    {
        IElement GetParent();

        PhaseKind GetKind();

        BelteRia.Reference.Fusion GetFusion();

        BelteRia.Reference.Primitive GetPrimitive();

        BelteRia.Reference.Cardinality GetCardinality();

        bool IsRoot();

        OrphanKind GetOptions();

        System.Collections.Generic.IEnumerable<IRecordSource> GetChildren();

        System.Collections.Generic.IEnumerable<IQuotaRecord> Filter(BindPath path);

        int GetChildCount();

        /// <summary>
        /// GetOrAddChild hands the child back, while AddChild returns nothing; both take the batch
        /// the change runs under.
        /// </summary>
        IRecordSource GetOrAddChild(object value, IOperationBatch host);

        void AddChild(object value, IOperationBatch host);

        IRecordSource? GetChild(object item);

        /// <summary>
        /// For a call such as GetChild(5), C# picks this overload, because int matches exactly. A boxed
        /// int passed as object goes to GetChild(object item). Both overloads may return null.
        /// </summary>
        IRecordSource? GetChild(int position);

        int IndexOf(object item);

        int GetCount();

        void Reset();

        ICursor CreateCursor(int position);

        System.Collections.Generic.IEnumerable<IRecordSource> OrderedChildren { get; }

        void AddOrdered(IRecordSource record, IOperationBatch batch, bool flag);

        void ClearOrdered();

        TraversalDirection Direction { get; set; }

        void ReverseChildren();

        void Sort(ITransactionRecord revision);

        void TrimExcess();
    }

    public interface ITypeRegistry
    {
        void RegisterAssembly<T>();

        /// <summary>
        /// Both Find overloads take a string and an int, in opposite order. Only this one may
        /// return null, and it also accepts a null interface name.
        /// </summary>
        System.Type? Find(string? @interface, int pcr);

        System.Type Find(int pcr, string fieldName);
    }

    public interface IDocumentIndex
    {
        IProgramEntry TemporalCache { get; }

        IElement Principal { get; }

        IGraphNode ElementCache { get; }

        System.Collections.Generic.IDictionary<string, System.Collections.Generic.ICollection<IReferenceInfo>> Manifest { get; }

        void Refresh();
    }

    public interface IContractCollection
    {
        void Append(System.Collections.Generic.IEnumerable<IMethodDescriptor> contracts);

        IMethodDescriptor? Find(int pmrHash);
    }

    internal interface IBinaryReader
    {
        /// <summary>
        /// Every implementation must assign the out length before it returns normally, so callers
        /// always receive a value with the decoded result.
        /// </summary>
        BinaryValue Read(byte[] buffer, int offset, out int length);
    }

    /// <summary>
    /// Forward is 0, so it is the default value, and an unset Direction reads as Forward.
    /// </summary>
    public enum TraversalDirection : byte
    {
        Forward = 0,
        Backward = 1,
    }

    public interface IRecordBinary
    {
        int Pcr { get; set; }

        byte[] Binary { get; set; }

        int ReadHash { get; }

        string LinearId8 { get; }
    }

    public interface IProgramDescriptor
    {
        string ProgramId { get; set; }

        string ClassId { get; set; }

        string RevisionId { get; set; }

        int Pcr { get; set; }

        string Name { get; set; }

        string Namespace { get; set; }

        bool Composite { get; set; }

        System.Collections.ObjectModel.Collection<IFieldDescriptor4> Signatures { get; set; }

        int ReadHash { get; }

        string LinearId8 { get; }

        IFieldDescriptor4 Find(string name);
    }

    /// <summary>
    /// No member is 0, so default(ArityKind) is a value with no name, and a switch over the named
    /// cases will not match it.
    /// </summary>
    public enum ArityKind : byte
    {
        One = 1,
        Two = 2,
        Three = 3,
    }

    public interface ICapacityInfo
    {
        PriorityLevel2 Capacity { get; }

        byte Splits { get; }

        int Overflow { get; }

        byte Depth { get; }

        bool Unique { get; }

        /// <summary>
        /// AddOrSplit always returns a balance, while Find may return null.
        /// </summary>
        IBalance AddOrSplit(IBalance balance);

        IBalance? Find(IBalance balance);

        ITreeNode ExportStatistics();
    }

    public interface IElementTable
    {
        /// <summary>
        /// Only Find may return null; Insert and Ensure always return an index.
        /// </summary>
        ITreeIndex Insert(long elementKey);

        ITreeIndex? Find(long elementKey);

        ITreeIndex Ensure(long elementKey);
    }

    public interface IRevisionRegistry
    {
        ITransactionRecord GetOrAddRevision(BelteRia.Identity.ShortId id);

        ITransactionRecord GetRevisionAt(System.DateTime time);

        /// <summary>
        /// Register reports the outcome as a bool rather than throwing.
        /// </summary>
        bool Register(ITransactionRecord revision);
    }

    public interface IIdentityWriter
    {
        void Update(int index, BelteRia.Identity.ShortId id);
    }

    internal interface IDoubleReader
    {
        double Read(byte[] buffer, int offset, out int length);
    }

    public interface IProgramKeyed
    {
        long ProgramKey { get; set; }

        ZipKey ZipKey { get; set; }

        int ReadHash { get; }

        string LinearId8 { get; }
    }

    /// <summary>
    /// All five type parameters are covariant. For example, a tuple whose arguments are string can
    /// be assigned to one declared with object, because string is a reference type.
    /// </summary>
    public interface IQuadTuple<out T0, out T1, out T2, out T3, out T4>
    {
        T0 GetNames();

        T1 GetPendingNames();

        T2 GetExtraNames();

        T3 GetGroups();

        T4 GetTerms();
    }

    public interface IBootStrapped
    {
        string BootStrapId { get; set; }

        int ReadHash { get; }

        string LinearId8 { get; }
    }

    /// <summary>
    /// Off is 0, so it is the default state.
    /// </summary>
    public enum ToggleState : byte
    {
        Off = 0,
        On = 1,
    }

    public interface IRevisionedProgram
    {
        ITransactionRecord Revision { get; }

        BelteRia.Identity.ShortId ProgramId { get; }
    }

    public interface IDescriptorSet
    {
        int Count { get; }

        System.Collections.Generic.IEnumerable<IProgramDescriptor> Descriptors { get; }
    }
}
