/*
 * Holds the binding layer's small data types, most of them plain carriers whose only behaviour is
 * ordering, lookup or building from bytes. Registries and descriptors sort by one integer, and in
 * each the object CompareTo overload checks the argument's type before passing it to the typed
 * overload. Filters are built only through static factories. The two unions rebuild a float or
 * double from a byte array. Many constants, such as filter codes, array lengths, slot indexes and
 * byte offsets, are read at run time through EmbeddedData.ReadInt32 rather than written inline, so
 * changing one means changing the stored value at that position.
 */
#nullable enable
using System;
using BelteRia.Reference;

namespace Ledger
{
    /// <summary>
    /// Holds one int key plus a name-to-type map; instances sort by that key alone, so registries
    /// with keys 3 and 7 compare as negative whatever their maps contain.
    /// </summary>
    internal sealed class TypeRegistry : IFieldRegistry, System.IComparable, System.IComparable<IFieldRegistry>
    {
        private readonly int key;
        // the key is the name of the field and the value is the concrete type that can be instantiated
        private readonly System.Collections.Generic.Dictionary<System.String, System.Type> types;

        /// <summary>
        /// Starts with an empty map; the key cannot change after construction.
        /// </summary>
        public TypeRegistry(int key)
        {
            this.key = key;
            types = new System.Collections.Generic.Dictionary<System.String, System.Type>();
        }

        public System.Int32 Key
        {
            get => key;
        }

        public void RegisterType(System.String fieldName, System.Type concrete)
        {
            // The first registration for a name wins: a later call with the same name returns
            // without replacing it, so registering "Amount" as A and then as B leaves A. A null
            // fieldName makes the Dictionary lookup throw ArgumentNullException.
            if (types.TryGetValue(fieldName, out System.Type? existing))
            {
                return;
            }

            types.Add(fieldName, concrete);
        }

        /// <summary>
        /// Returns null for a name that was never registered, so callers must check before
        /// instantiating; a null name throws from the Dictionary as in RegisterType.
        /// </summary>
        public System.Type? Find(System.String fieldName)
        {
            if (types.TryGetValue(fieldName, out System.Type? found))
            {
                return found;
            }

            return null;
        }

        public System.Int32 CompareTo(System.Object? value)
        {
            // Only another TypeRegistry is accepted here. Any other IFieldRegistry, and also null
            // because the as cast yields null, ends in an ArgumentException, unlike the typed
            // overload, which handles null.
            TypeRegistry? other = value as TypeRegistry;
            if (other == null) throw new System.ArgumentException("Argument must implement EnumType");
            return CompareTo((IFieldRegistry)other);
        }

        public System.Int32 CompareTo(IFieldRegistry? other)
        {
            // Non-null registries order ascending by Key through int.CompareTo, which cannot
            // overflow the way a subtraction could; a null other yields the value read from
            // EmbeddedData instead of throwing.
            if (other != null)
            {
                int hashKey = Key;
                return hashKey.CompareTo(other.Key);
            }
            return EmbeddedData.ReadInt32(32864);
        }
    }

    /// <summary>
    /// Carries a settable trigger id and message texts plus two values fixed at construction; the
    /// messages array is kept by reference, so later edits to the caller's array show through
    /// Messages.
    /// </summary>
    public sealed class PcrEvent : ITriggerMessage
    {
        private System.String triggerId;

        private System.String[] messages;

        private readonly int readHash;

        private readonly System.String linearId8; // LinearId8

        /// <summary>
        /// Omitted optional arguments give ReadHash 0 and LinearId8 "IDENTITY"; no argument is
        /// checked for null.
        /// </summary>
        public PcrEvent(System.String triggerId, System.String[] messages, System.Int32 readHash = default, System.String linearId8 = "IDENTITY")
        {
            this.triggerId = triggerId;
            this.messages = messages;

            this.readHash = readHash;
            this.linearId8 = linearId8;
        }

        public System.String TriggerId
        {
            get => triggerId;
            set => triggerId = value;
        }

        public System.String[] Messages
        {
            get => messages;
            set => messages = value;
        }

        /// <summary>
        /// Static, so every event shares it and it has no tie to readHash; each access calls
        /// EmbeddedData.ReadInt32 again rather than caching the result.
        /// </summary>
        public static System.Int32 PcrHash => EmbeddedData.ReadInt32(32868);

        public System.Int32 ReadHash => readHash;

        public System.String LinearId8 => linearId8;
    }

    /// <summary>
    /// Describes one member through fields fixed at construction, with only Associates left
    /// settable; sorting uses Ordinal alone, so two descriptors with equal ordinals compare as 0
    /// even when every other field differs.
    /// </summary>
    public sealed class MemberDescriptor : ITypeMetadata, System.IComparable, System.IComparable<ITypeMetadata>
    {
        private readonly int ordinal;
        private readonly System.String namespaceName;
        private readonly System.String formal;
        private readonly System.String scope;
        private readonly BelteRia.Reference.Collective collective;
        private readonly IContractNode field;
        /// <summary>
        /// Stays null until a caller assigns a collection, so readers must handle null rather than
        /// expect an empty collection.
        /// </summary>
        private System.Collections.ObjectModel.Collection<IReferenceInfo>? associates;

        public MemberDescriptor(System.Int32 ordinal, System.String namespaceName, System.String formal, System.String scope, BelteRia.Reference.Collective collective, IContractNode field)
        {
            this.ordinal = ordinal;
            this.namespaceName = namespaceName;
            this.formal = formal;
            this.scope = scope;
            this.collective = collective;
            this.field = field;
        }

        public System.Int32 Ordinal => ordinal;

        public System.String Namespace => namespaceName;

        public System.String Formal => formal;

        public System.String Scope => scope;

        public BelteRia.Reference.Collective Collective => collective;

        public IContractNode Field => field;

        public System.Collections.ObjectModel.Collection<IReferenceInfo>? Associates
        {
            get => associates;
            set => associates = value;
        }

        public System.Int32 CompareTo(System.Object? value)
        {
            // Null is handled before the cast, so it returns the embedded value instead of the
            // ArgumentException thrown for objects that do not implement ITypeMetadata.
            if (value == null)
            {
                return EmbeddedData.ReadInt32(32872);
            }

            ITypeMetadata? other = value as ITypeMetadata;
            if (other == null) throw new System.ArgumentException("Argument must implement IFieldCache");
            return CompareTo(other);
        }

        public System.Int32 CompareTo(ITypeMetadata? other)
        {
            // Orders ascending by Ordinal, so 2 against 5 gives a negative result; a null other
            // returns a separate embedded value.
            if (other != null)
            {
                int hashKey = Ordinal;
                return hashKey.CompareTo(other.Ordinal);
            }
            return EmbeddedData.ReadInt32(32876);
        }
    }

    /// <summary>
    /// Pairs an Equate code with an array of criteria strings. The private constructor means
    /// instances come only from the static factories, and each single-value factory follows the
    /// same steps: read an Equate code, allocate an array of the read length, and store the
    /// argument at the read slot.
    /// </summary>
    public sealed class EqualityFilter : BelteRia.Bind.Interfaces.IFilter
    {
        private BelteRia.Reference.Equate equate;
        private System.String[] criteria;

        private EqualityFilter(BelteRia.Reference.Equate equate, System.String[] criteria)
        {
            this.equate = equate;
            this.criteria = criteria;
        }

        public BelteRia.Reference.Equate Equate
        {
            get => equate;
            set => equate = value;
        }

        public System.String[] Criteria
        {
            get => criteria;
            set => criteria = value;
        }

        public static BelteRia.Bind.Interfaces.IFilter FilterByCode(System.String value)
        {
            // Code, length and slot all come from EmbeddedData. Slots left unfilled stay null, and
            // a slot index not below the length makes the store throw IndexOutOfRangeException.
            // The factories down to FilterByChannel repeat this with their own positions.
            var index = EmbeddedData.ReadInt32(32880);
            var criteria = new System.String[EmbeddedData.ReadInt32(32884)];
            criteria[EmbeddedData.ReadInt32(32888)] = value;
            return new EqualityFilter((BelteRia.Reference.Equate)index, criteria);
        }

        public static BelteRia.Bind.Interfaces.IFilter FilterByLabel(System.String value)
        {
            var index = EmbeddedData.ReadInt32(32892);
            var criteria = new System.String[EmbeddedData.ReadInt32(32896)];
            criteria[EmbeddedData.ReadInt32(32900)] = value;
            return new EqualityFilter((BelteRia.Reference.Equate)index, criteria);
        }

        public static BelteRia.Bind.Interfaces.IFilter FilterByKey(System.String value)
        {
            var index = EmbeddedData.ReadInt32(32904);
            var criteria = new System.String[EmbeddedData.ReadInt32(32908)];
            criteria[EmbeddedData.ReadInt32(32912)] = value;
            return new EqualityFilter((BelteRia.Reference.Equate)index, criteria);
        }

        public static BelteRia.Bind.Interfaces.IFilter FilterByOwner(System.String value)
        {
            var index = EmbeddedData.ReadInt32(32916);
            var criteria = new System.String[EmbeddedData.ReadInt32(32920)];
            criteria[EmbeddedData.ReadInt32(32924)] = value;
            return new EqualityFilter((BelteRia.Reference.Equate)index, criteria);
        }

        public static BelteRia.Bind.Interfaces.IFilter FilterByScope(System.String value)
        {
            var index = EmbeddedData.ReadInt32(32928);
            var criteria = new System.String[EmbeddedData.ReadInt32(32932)];
            criteria[EmbeddedData.ReadInt32(32936)] = value;
            return new EqualityFilter((BelteRia.Reference.Equate)index, criteria);
        }

        public static BelteRia.Bind.Interfaces.IFilter FilterByAlias(System.String value)
        {
            var index = EmbeddedData.ReadInt32(32940);
            var criteria = new System.String[EmbeddedData.ReadInt32(32944)];
            criteria[EmbeddedData.ReadInt32(32948)] = value;
            return new EqualityFilter((BelteRia.Reference.Equate)index, criteria);
        }

        public static BelteRia.Bind.Interfaces.IFilter FilterByGroup(System.String value)
        {
            var index = EmbeddedData.ReadInt32(32952);
            var criteria = new System.String[EmbeddedData.ReadInt32(32956)];
            criteria[EmbeddedData.ReadInt32(32960)] = value;
            return new EqualityFilter((BelteRia.Reference.Equate)index, criteria);
        }

        public static BelteRia.Bind.Interfaces.IFilter FilterByChannel(System.String value)
        {
            var index = EmbeddedData.ReadInt32(32964);
            var criteria = new System.String[EmbeddedData.ReadInt32(32968)];
            criteria[EmbeddedData.ReadInt32(32972)] = value;
            return new EqualityFilter((BelteRia.Reference.Equate)index, criteria);
        }

        public static BelteRia.Bind.Interfaces.IFilter FilterByPair(System.String value, System.String second)
        {
            // Fills two slots read from consecutive positions, so the array length must exceed
            // both indexes for the stores to succeed.
            var index = EmbeddedData.ReadInt32(32976);
            var criteria = new System.String[EmbeddedData.ReadInt32(32980)];
            criteria[EmbeddedData.ReadInt32(32984)] = value;
            criteria[EmbeddedData.ReadInt32(32988)] = second;
            return new EqualityFilter((BelteRia.Reference.Equate)index, criteria);
        }

        public static BelteRia.Bind.Interfaces.IFilter FilterByRange(System.String value, System.String second)
        {
            // Built like FilterByPair but reads its code, length and slots from the positions that
            // follow the pair filter's.
            var index = EmbeddedData.ReadInt32(32992);
            var criteria = new System.String[EmbeddedData.ReadInt32(32996)];
            criteria[EmbeddedData.ReadInt32(33000)] = value;
            criteria[EmbeddedData.ReadInt32(33004)] = second;
            return new EqualityFilter((BelteRia.Reference.Equate)index, criteria);
        }

        /// <summary>
        /// Keeps the caller's array itself, not a copy, so later changes to that array alter the
        /// filter; a null or empty array passes through unchecked.
        /// </summary>
        public static BelteRia.Bind.Interfaces.IFilter FilterByAll(System.String[] criteria)
        {
            return new EqualityFilter((BelteRia.Reference.Equate)EmbeddedData.ReadInt32(33008), criteria);
        }

        /// <summary>
        /// Differs from FilterByAll only in the position its Equate code is read from.
        /// </summary>
        public static BelteRia.Bind.Interfaces.IFilter FilterByAny(System.String[] criteria)
        {
            return new EqualityFilter((BelteRia.Reference.Equate)EmbeddedData.ReadInt32(33012), criteria);
        }
    }

    /// <summary>
    /// Places four bytes over a float in the same memory, so writing byte0 to byte3 sets Value
    /// without any arithmetic conversion.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct FloatUnion
    {
        [System.Runtime.InteropServices.FieldOffset(0)]
        public readonly System.Single Value;

        [System.Runtime.InteropServices.FieldOffset(0)]
        public readonly System.Byte byte0;

        [System.Runtime.InteropServices.FieldOffset(1)]
        public readonly System.Byte byte1;

        [System.Runtime.InteropServices.FieldOffset(2)]
        public readonly System.Byte byte2;

        [System.Runtime.InteropServices.FieldOffset(3)]
        public readonly System.Byte byte3;

        /// <summary>
        /// Assigning Value also fills the overlapping bytes, so a caller can read the float's raw
        /// bytes back through byte0 to byte3.
        /// </summary>
        public FloatUnion(System.Single value)
        {
            Value = value;
        }

        public FloatUnion(System.Byte[] data, System.Int32 offset)
        {
            // data[offset] lands in byte3 on little-endian hosts and in byte0 on big-endian hosts,
            // which in both cases is the float's most significant byte, so the first source byte
            // is read as the high byte whatever the host order. With offset 4, data[4] supplies
            // the sign bit and top seven exponent bits. Any index outside the array throws
            // IndexOutOfRangeException.
            if (System.BitConverter.IsLittleEndian)
            {
                byte0 = data[offset + EmbeddedData.ReadInt32(33016)];
                byte1 = data[offset + EmbeddedData.ReadInt32(33020)];
                byte2 = data[offset + EmbeddedData.ReadInt32(33024)];
                byte3 = data[offset];
                return;
            }

            byte0 = data[offset];
            byte1 = data[offset + EmbeddedData.ReadInt32(33028)];
            byte2 = data[offset + EmbeddedData.ReadInt32(33032)];
            byte3 = data[offset + EmbeddedData.ReadInt32(33036)];
        }
    }

    /// <summary>
    /// The eight-byte counterpart of FloatUnion, placing byte0 to byte7 over a double.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct DoubleUnion
    {
        [System.Runtime.InteropServices.FieldOffset(0)]
        public readonly System.Double Value;

        [System.Runtime.InteropServices.FieldOffset(0)]
        public readonly System.Byte byte0;

        [System.Runtime.InteropServices.FieldOffset(1)]
        public readonly System.Byte byte1;

        [System.Runtime.InteropServices.FieldOffset(2)]
        public readonly System.Byte byte2;

        [System.Runtime.InteropServices.FieldOffset(3)]
        public readonly System.Byte byte3;

        [System.Runtime.InteropServices.FieldOffset(4)]
        public readonly System.Byte byte4;

        [System.Runtime.InteropServices.FieldOffset(5)]
        public readonly System.Byte byte5;

        [System.Runtime.InteropServices.FieldOffset(6)]
        public readonly System.Byte byte6;

        [System.Runtime.InteropServices.FieldOffset(7)]
        public readonly System.Byte byte7;

        /// <summary>
        /// Setting Value fills all eight overlapping bytes at once.
        /// </summary>
        public DoubleUnion(System.Double value)
        {
            Value = value;
        }

        public DoubleUnion(System.Byte[] data, System.Int32 offset)
        {
            // As in FloatUnion, data[offset] always becomes the most significant byte, byte7 on
            // little-endian hosts and byte0 otherwise, so it carries the sign bit and the top
            // seven exponent bits. The array must reach every position the read offsets select.
            if (System.BitConverter.IsLittleEndian)
            {
                byte0 = data[offset + EmbeddedData.ReadInt32(33040)];
                byte1 = data[offset + EmbeddedData.ReadInt32(33044)];
                byte2 = data[offset + EmbeddedData.ReadInt32(33048)];
                byte3 = data[offset + EmbeddedData.ReadInt32(33052)];
                byte4 = data[offset + EmbeddedData.ReadInt32(33056)];
                byte5 = data[offset + EmbeddedData.ReadInt32(33060)];
                byte6 = data[offset + EmbeddedData.ReadInt32(33064)];
                byte7 = data[offset];
                return;
            }

            byte0 = data[offset];
            byte1 = data[offset + EmbeddedData.ReadInt32(33068)];
            byte2 = data[offset + EmbeddedData.ReadInt32(33072)];
            byte3 = data[offset + EmbeddedData.ReadInt32(33076)];
            byte4 = data[offset + EmbeddedData.ReadInt32(33080)];
            byte5 = data[offset + EmbeddedData.ReadInt32(33084)];
            byte6 = data[offset + EmbeddedData.ReadInt32(33088)];
            byte7 = data[offset + EmbeddedData.ReadInt32(33092)];
        }
    }
}
