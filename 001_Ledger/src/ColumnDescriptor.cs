/*
 * Holds an immutable description of one schema column, built by one of two constructors: one takes
 * reference association details and the other takes type metadata, and each fills the remaining
 * slot with a shared default. All state is set once in the constructor and exposed through
 * read-only properties. Only Unique is computed on each access, from the column's primitive kind
 * and embedded constants.
 */
namespace Ledger
{
    public sealed class ColumnDescriptor : IFieldDescriptor
    {
        private readonly BelteRia.Identity.ShortId _id;
        private readonly int _ordinal;
        private readonly BelteRia.Reference.Primitive _primitive;
        private readonly string _dataType;
        private readonly string _name;
        private readonly bool _reference;
        private readonly bool _required;
        private readonly BelteRia.Reference.Collective _collective;
        private readonly OrphanKind _relativity;
        private readonly ITypeMetadata? _fieldCache;
        private readonly IReferenceInfo? _associate;
        /// <summary>
        /// Association form: a null associate throws before any field is assigned, so no instance
        /// is built, and the field cache takes the AbsentTypeMetadata default.
        /// </summary>
        public ColumnDescriptor
        (
            BelteRia.Identity.ShortId id, 
            int ordinal, 
            BelteRia.Reference.Primitive primitive, 
            string dataType, 
            string name, 
            bool required,
            OrphanKind relativity,
            IReferenceInfo associate,
            BelteRia.Reference.Collective collective
        )
        {
            _associate = associate ?? throw new System.Exception("Attribute Association is required");
            _id = id;
            _ordinal = ordinal;
            _primitive = primitive;
            _dataType = dataType;
            _name = name;
            // The Reference flag ignores the arguments and comes from an embedded integer, where
            // any nonzero value means true.
            _reference = EmbeddedData.ReadInt32(18084) != 0;
            _required = required;
            _relativity = relativity;
            _fieldCache = AbsentTypeMetadata.Default;
            _collective = collective;
        }
        /// <summary>
        /// Type-metadata form: the associate slot takes the AbsentAssociation default instead of a
        /// caller value.
        /// </summary>
        public ColumnDescriptor
        (
            BelteRia.Identity.ShortId id, 
            int ordinal, 
            BelteRia.Reference.Primitive primitive, 
            string dataType, 
            string name, 
            bool required,
            OrphanKind relativity,
            ITypeMetadata fieldCache,
            BelteRia.Reference.Collective collective
        )
        {
            _id = id;
            _ordinal = ordinal;
            _primitive = primitive;
            _dataType = dataType;
            _name = name;
            // This reads a different embedded offset than the association form, so the two
            // constructors can yield different Reference values.
            _reference = EmbeddedData.ReadInt32(18088) != 0;
            _required = required;
            _relativity = relativity;
            _fieldCache = fieldCache;
            _associate = AbsentAssociation.Default;
            _collective = collective;
        }

        public BelteRia.Identity.ShortId Id => _id;
        public int Ordinal => _ordinal;
        public BelteRia.Reference.Primitive Primitive => _primitive;
        public string DataType => _dataType;
        public string Name => _name;
        /// <summary>
        /// When the primitive byte is zero, the result is a fixed embedded flag. Otherwise the byte
        /// is tested for equality with one embedded value, and that 1 or 0 is compared with a
        /// second embedded value.
        /// </summary>
        public bool Unique => (byte)ColumnDescriptorPrimitive.PrimitiveOf(this) != 0
            ? ((byte)ColumnDescriptorPrimitive.PrimitiveOf(this) == EmbeddedData.ReadInt32(18072) ? 1 : 0) == EmbeddedData.ReadInt32(18076)
            : EmbeddedData.ReadInt32(18080) != 0;
        public bool Reference => _reference;
        public bool Required => _required;
        public OrphanKind Relativity => _relativity;
        public ITypeMetadata? FieldCache => _fieldCache;
        public IReferenceInfo? Associate => _associate;
        public BelteRia.Reference.Collective Collective => _collective;
    }
}
