/*
 * Holds plain data records for a gauge reading, a method descriptor and a per-program method set,
 * plus a codec that turns contracts into bytes and back. The codec creates one contract binding,
 * one method registry and one type registry, and keeps them for its whole life. It passes them
 * into every serializer and deserializer call, so all traffic through one instance shares the same
 * registrations. Deserialize registers the target type's assembly before reading, so the type is
 * known before bytes become objects. Method descriptors order themselves by Priority alone.
 */
#nullable enable
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using BelteRia.Bind.Interfaces;
using BelteRia;
using BelteRia.Bind;
using System.Collections.Generic;
namespace Ledger {
    /// <summary>
    /// Gauge and Measure can change after construction, while ReadHash and LinearId8 are fixed by
    /// the constructor, defaulting to 0 and "IDENTITY" when omitted.
    /// </summary>
    public sealed class Measurement : IMeasurement {
        private string gauge;
        private float measure;
        private readonly int readHash;
        private readonly string linearId8;
        public Measurement(string Gauge, float Measure, int ReadHash = 0, string LinearId8 = "IDENTITY") {
            this.Gauge = Gauge;
            this.Measure = Measure;
            this.readHash = ReadHash;
            this.linearId8 = LinearId8;
        }
        public string Gauge {
            get {
                return gauge;
            }
            set {
                gauge = value;
            }
        }
        public float Measure {
            get {
                return measure;
            }
            set {
                measure = value;
            }
        }
        /// <summary>
        /// The value is not stored on the instance: each access reads it again from EmbeddedData at
        /// a fixed offset, and every Measurement gets the same result.
        /// </summary>
        public static int ContractHash {
            get {
                return EmbeddedData.ReadInt32(33380);
            }
        }
        public int ReadHash {
            get {
                return readHash;
            }
        }
        public string LinearId8 {
            get {
                return linearId8;
            }
        }
    }
    public sealed class ReferenceStore : IBinaryCodec {
        /// <summary>
        /// These three registries are created once per store and, with get-only properties, are
        /// never replaced, so every Serialize and Deserialize call on this instance works against
        /// the same registrations.
        /// </summary>
        private readonly BindingBase contracts = new EventLog();
        private readonly IContractCollection methods = new MethodRegistry();
        private readonly ITypeRegistry instances = new TypeRegistry2();
        public ReferenceStore() {
        }
        public BindingBase Contracts {
            get {
                return contracts;
            }
        }
        public IContractCollection Methods {
            get {
                return methods;
            }
        }
        public ITypeRegistry Instances {
            get {
                return instances;
            }
        }
        /// <summary>
        /// None routes to PayloadSerializer and GZip to PayloadWriter; any other enum value, such
        /// as an integer cast to Compress outside its defined members, throws
        /// ArgumentOutOfRangeException carrying that value.
        /// </summary>
        public byte[] Serialize<T>(T contract, BelteRia.Reference.Compress compress) {
            switch (compress) {
                case BelteRia.Reference.Compress.None:
                    return PayloadSerializer.Serialize<T>(contract, this.Contracts);
                case BelteRia.Reference.Compress.GZip:
                    return PayloadWriter.Serialize<T>(contract, this.Contracts);
                default:
                    throw new System.ArgumentOutOfRangeException("compress", compress, PrimitiveMessage.InvalidCompress);
            }
        }
        /// <summary>
        /// The caller supplies the runtime type explicitly here instead of a generic argument, and
        /// only the None case is handled.
        /// </summary>
        public byte[] Serialize(object contract, System.Type type, BelteRia.Reference.Compress compress) {
            switch (compress) {
                case BelteRia.Reference.Compress.None:
                    return PayloadSerializer.SerializeUntyped(contract, type, this.Contracts);
                case BelteRia.Reference.Compress.GZip:
                default:
                    throw new System.ArgumentOutOfRangeException("compress", compress, PrimitiveMessage.InvalidCompress);
            }
        }
        public T? Deserialize<T>(byte[] bytes, BelteRia.Reference.Compress compress) {
            // An empty array short-circuits to default(T), so a reference type yields null and an
            // int yields 0, and nothing is registered in Instances.
            if (bytes.Length == 0) {
                return default(T);
            }
            // Registration runs before the compress switch, so with an invalid compress value the
            // assembly is already registered by the time the exception is thrown.
            this.Instances.RegisterAssembly<T>();
            switch (compress) {
                case BelteRia.Reference.Compress.None:
                    return ObjectDeserializer.Deserialize<T>(bytes, this.Contracts, this.Instances);
                case BelteRia.Reference.Compress.GZip:
                    return PayloadReader.Deserialize<T>(bytes, this.Contracts, this.Instances);
                default:
                    throw new System.ArgumentOutOfRangeException("compress", compress, PrimitiveMessage.InvalidCompress);
            }
        }
        public string Encode<T>(T contract) {
            return System.String.Empty;
        }
        public string Encode(byte[] contract) {
            return System.String.Empty;
        }
    }
    /// <summary>
    /// Implements both comparison interfaces so that descriptors can be sorted by Priority through
    /// generic or non-generic APIs.
    /// </summary>
    public sealed class MethodDescriptor : IMethodDescriptor, System.IComparable, System.IComparable<IMethodDescriptor> {
        private string programId;
        private string methodId;
        private string revisionId;
        private int priority;
        private string name;
        private Collection<IFieldDescriptor4> signatures;
        private Collection<IFieldDescriptor4> responses;
        private readonly int readHash;
        private readonly string linearId8;
        public MethodDescriptor(string ProgramId, string MethodId, string RevisionId, int Priority, string Name, Collection<IFieldDescriptor4> Signatures, Collection<IFieldDescriptor4> Responses, int ReadHash = 0, string LinearId8 = "IDENTITY") {
            this.ProgramId = ProgramId;
            this.MethodId = MethodId;
            this.RevisionId = RevisionId;
            this.Priority = Priority;
            this.Name = Name;
            this.Signatures = Signatures;
            this.Responses = Responses;
            this.readHash = ReadHash;
            this.linearId8 = LinearId8;
        }
        /// <summary>
        /// Strings start empty and both collections start as fresh empty instances, so Find and
        /// enumeration never meet a null collection; readHash keeps its default of 0.
        /// </summary>
        public MethodDescriptor(int Priority) {
            this.linearId8 = "IDENTITY";
            this.ProgramId = "";
            this.MethodId = "";
            this.RevisionId = "";
            this.Priority = Priority;
            this.Name = "";
            this.Signatures = new Collection<IFieldDescriptor4>();
            this.Responses = new Collection<IFieldDescriptor4>();
        }
        public string ProgramId {
            get {
                return programId;
            }
            set {
                programId = value;
            }
        }
        public string MethodId {
            get {
                return methodId;
            }
            set {
                methodId = value;
            }
        }
        public string RevisionId {
            get {
                return revisionId;
            }
            set {
                revisionId = value;
            }
        }
        public int Priority {
            get {
                return priority;
            }
            set {
                priority = value;
            }
        }
        public string Name {
            get {
                return name;
            }
            set {
                name = value;
            }
        }
        public Collection<IFieldDescriptor4> Signatures {
            get {
                return signatures;
            }
            set {
                signatures = value;
            }
        }
        public Collection<IFieldDescriptor4> Responses {
            get {
                return responses;
            }
            set {
                responses = value;
            }
        }
        /// <summary>
        /// Read from EmbeddedData at a fixed offset on every access, shared by all descriptors, and
        /// kept apart from the per-instance ReadHash.
        /// </summary>
        public static int ContractHash {
            get {
                return EmbeddedData.ReadInt32(33392);
            }
        }
        public int ReadHash {
            get {
                return readHash;
            }
        }
        public string LinearId8 {
            get {
                return linearId8;
            }
        }
        /// <summary>
        /// Scans Signatures only, never Responses, in collection order with ordinal string
        /// equality. If two signatures share a name, the first one wins; if none matches, the
        /// result is null.
        /// </summary>
        public IFieldDescriptor4? Find(string name) {
            foreach (IFieldDescriptor4 signature in this.Signatures) {
                if (signature.Name == name) {
                    return signature;
                }
            }
            return null;
        }
        public int CompareTo(object? value) {
            // A null value, or an object that does not implement IMethodDescriptor, both end in
            // the ArgumentException below; anything else goes on to the typed overload.
            IMethodDescriptor? other = value as IMethodDescriptor;
            if (other == null) {
                throw new System.ArgumentException("Argument must implement IMethod");
            }
            return this.CompareTo(other);
        }
        /// <summary>
        /// Ordering is ascending by Priority: comparing priority 2 with priority 5 gives a negative
        /// result, so the descriptor with priority 2 sorts first. Equal priorities compare as 0,
        /// whatever the names or ids.
        /// </summary>
        public int CompareTo(IMethodDescriptor? other) {
            if (other != null) {
                int me = this.Priority;
                return me.CompareTo(other.Priority);
            }
            // When other is null, the result is read from EmbeddedData instead of computed from
            // any field.
            return EmbeddedData.ReadInt32(33396);
        }
    }
    /// <summary>
    /// Groups method descriptors under one program id; Methods keeps the exact sequence reference
    /// it is given, so a lazy sequence runs again each time it is enumerated.
    /// </summary>
    public sealed class MethodSet : IMethodApi {
        private int pmr;
        private string programId;
        private IEnumerable<IMethodDescriptor> methods;
        private readonly int readHash;
        private readonly string linearId8;
        public MethodSet(int Pmr, string ProgramId, IEnumerable<IMethodDescriptor> Methods, int ReadHash = 0, string LinearId8 = "IDENTITY") {
            this.Pmr = Pmr;
            this.ProgramId = ProgramId;
            this.Methods = Methods;
            this.readHash = ReadHash;
            this.linearId8 = LinearId8;
        }
        public int Pmr {
            get {
                return pmr;
            }
            set {
                pmr = value;
            }
        }
        public string ProgramId {
            get {
                return programId;
            }
            set {
                programId = value;
            }
        }
        public IEnumerable<IMethodDescriptor> Methods {
            get {
                return methods;
            }
            set {
                methods = value;
            }
        }
        /// <summary>
        /// Like ContractHash on the other types, this is read from EmbeddedData at a fixed offset
        /// on each access and is the same for every MethodSet.
        /// </summary>
        public static int PcrHash {
            get {
                return EmbeddedData.ReadInt32(33400);
            }
        }
        public int ReadHash {
            get {
                return readHash;
            }
        }
        public string LinearId8 {
            get {
                return linearId8;
            }
        }
    }
}
