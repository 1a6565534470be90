/*
 * Rebuilds typed objects from a byte buffer by walking it with a running index, where every reader
 * returns the bytes it consumed so its caller can advance. The entry point checks a leading
 * marker, resolves the target or its enumerable element type, and uses that type's static PcrHash
 * value to read one record, a list or a set. Records are decoded field by field from a binding
 * descriptor, recursing into nested records and collections and using ReadValue and ReadArray for
 * scalars and primitive arrays. A VersionIndex made per top-level call is shared by all nested
 * reads, so identified records are registered as they are built.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using BelteRia.Reference;

namespace
Ledger;

/// <summary>
/// Holds no state of its own: everything a read needs travels through parameters, the shared
/// VersionIndex and the byte counts each method returns.
/// </summary>
internal static class
ObjectDeserializer
{
    /// <summary>
    /// A buffer of length zero yields default(A) without touching the binding or registry. Any
    /// other buffer is decoded from a fixed start offset with a fresh VersionIndex, so identities
    /// never carry over between calls. The boxed result is then cast back to A.
    /// </summary>
    public static
    A? Deserialize<A>(byte[] data, BindingBase binding, ITypeRegistry registry)
    {
        if(ByteArrayUtility.Length(data) == 0)
        {
            return default;
        }

        Deserialize<A>(data, EmbeddedData.ReadInt32(32272), binding, registry, new VersionIndex(), out var into);

        return (A?) into;
    }

    /// <summary>
    /// Chooses how the top-level value is read. The byte at start must decode to the expected state
    /// marker before anything else is read. If A is treated as a collection, PcrHash is taken from
    /// its single generic argument rather than from A itself; for a list of Order the hash comes
    /// from Order. A target whose generic definition matches the HashSetTypeProvider type goes to
    /// DeserializeSet, any other collection to DeserializeList, and everything else to
    /// DeserializeComplex.
    /// </summary>
    static void Deserialize<A>(byte[] data, int start, BindingBase binding, ITypeRegistry registry, VersionIndex versions, out object? into)
    {
        // This runs before the collection test, so an interface target is refused even if it would
        // otherwise count as a collection.
        if(typeof(A).IsInterface)
        {
            throw new IncidentException(
                IdentityFactory.Parse("CZ2AVKEC"), Array.Empty<string>()
            );
        }

        if((byte) LookupTables.State(data, start) != EmbeddedData.ReadInt32(32276))
        {
            throw new IncidentException(
                IdentityFactory.Parse("V1AIXZAB"), Array.Empty<string>()
            );
        }

        // isGeneric decides whether A is treated as a collection of records; Single in the next
        // step throws if A does not have exactly one generic argument.
        var isGeneric = Type.GetTypeFromHandle(EnumerableTypeProvider.Handle())!.GetTypeInfo().IsAssignableFrom(
            typeof(A).GetTypeInfo()
        );

        var type = isGeneric ? typeof(A).GetGenericArguments().Single() : typeof(A);
        // PcrHash is looked up by name with binding flags from embedded data. It is read with no
        // instance, so it has to be static; an instance property would make GetValue throw.
        var pcrHash = type.GetProperty("PcrHash", (BindingFlags) EmbeddedData.ReadInt32(32280));

        if(pcrHash is null)
        {
            var args = new string[EmbeddedData.ReadInt32(32284)];
            // The error message names A itself, even when the property was looked up on its
            // element type.
            args[EmbeddedData.ReadInt32(32288)] = typeof(A).Name;

            throw new IncidentException(
                IdentityFactory.Parse("280UHIBS"), args
            );
        }

        var pcrHashValue = pcrHash.GetValue(null, EmptyArguments.Value);

        if(pcrHashValue is null)
        {
            throw new IncidentException(
                IdentityFactory.Parse("HSGWPA80"), Array.Empty<string>()
            );
        }

        if(isGeneric)
        {
            if(TypeEquality.AreEqual(typeof(A).GetGenericTypeDefinition(), Type.GetTypeFromHandle(HashSetTypeProvider.Handle())))
            {
                // IntUnboxer turns the boxed PcrHash value into the int used as the record's pcr
                // in every nested read.
                DeserializeSet(data, start, typeof(A), (int)pcrHashValue, binding, registry, versions, out into);
                return;
            }

            DeserializeList(data, start, typeof(A), (int)pcrHashValue, binding, registry, versions, out into);
            return;
        }

        DeserializeComplex(data, start, type, (int)pcrHashValue, binding, registry, versions, out into);
    }

    /// <summary>
    /// Reads one record starting at index and returns the total bytes consumed. The layout the code
    /// expects is a length header giving an element count, then the identity and version values,
    /// then one encoded value per descriptor field, in descriptor order. The count must equal
    /// fields.Count plus an embedded offset or the record is refused. A descriptor that gains or
    /// loses a field without matching data therefore fails here instead of shifting every later
    /// read.
    /// </summary>
    static
    int
    DeserializeComplex(
        byte[] buffer, int index, Type type, int pcr, BindingBase binding, ITypeRegistry registry, VersionIndex versions,
        out object? into
    )
    {
        // size is the element count from the header and length is the header's own byte width;
        // total starts at that width and every later read adds to it.
        var size = LookupTables.ReadLength(buffer, index, out var length);
        var total = length;
        index += length;

        // The identity is read as a fixed primitive kind. ReadValue leaves its output null for
        // states that carry no value, and such a record is refused.
        length = ReadValue(buffer, index, (Primitive) EmbeddedData.ReadInt32(32292), out var pcrHash);
        index += length;
        total += length;

        if(pcrHash is null)
        {
            throw new IncidentException(
                IdentityFactory.Parse("DIJGBNPO"), Array.Empty<string>()
            );
        }

        // The version follows the identity immediately and is likewise required to be non-null.
        length = ReadValue(buffer, index, (Primitive) EmbeddedData.ReadInt32(32296), out var version);
        index += length;
        total += length;

        if(version is null)
        {
            throw new IncidentException(
                IdentityFactory.Parse("CTO1RYZB"), Array.Empty<string>()
            );
        }

        // The descriptor is found from the binding and the pcr passed in by the caller, not from
        // anything in the bytes, so the caller decides which schema the data is read against.
        var descriptor = BindingBaseFind.Get(binding, pcr);

        if(descriptor is null)
        {
            var args = new string[EmbeddedData.ReadInt32(32300)];
            args[EmbeddedData.ReadInt32(32304)] = pcr.ToString();

            throw new IncidentException(
                IdentityFactory.Parse("J3ZJKHJ8"), args
            );
        }

        // Checks that the count is large enough before the field list is consulted.
        if(size <= (uint) EmbeddedData.ReadInt32(32308))
        {
            throw new IncidentException(
                IdentityFactory.Parse("OJIEPQKR"), Array.Empty<string>()
            );
        }

        var fields = ProgramDescriptorSignatures.Get(descriptor);

        if(fields.Count + EmbeddedData.ReadInt32(32312) != size)
        {
            var args = new string[EmbeddedData.ReadInt32(32316)];
            args[EmbeddedData.ReadInt32(32320)] = ProgramDescriptorName.Get(descriptor);
            args[EmbeddedData.ReadInt32(32324)] = fields.Count.ToString();

            throw new IncidentException(
                IdentityFactory.Parse("TFZUX9MH"), args
            );
        }

        // values becomes the constructor argument list. Field values go to slots derived from
        // their field index, and identity and version go to fixed slots counted from fields.Count.
        // Activator chooses a constructor by these arguments, so their order has to line up with
        // the target type's constructor parameters.
        var values = ObjectArrayFactory.Create(fields.Count + EmbeddedData.ReadInt32(32328));
        values[fields.Count - EmbeddedData.ReadInt32(32332)] = pcrHash;
        values[fields.Count] = version;

        // The loop bound is compared as unsigned. Fields must be handled strictly in order,
        // because each read begins where the previous one ended.
        for(var i = EmbeddedData.ReadInt32(32336); i < (uint) ((int) size - EmbeddedData.ReadInt32(32460)); i += EmbeddedData.ReadInt32(32456))
        {
            var field = fields[i];

            // A field with a nonzero FieldDescriptor4Pcr value and a FieldDescriptor4Collective kind of zero holds
            // a nested record. Its type comes from the property of the same name, and its pcr from
            // FieldDescriptor4Pcr.
            if(FieldDescriptor4Pcr.Get(field) != 0 && (byte) FieldDescriptor4Collective.Get(field) == 0)
            {
                var propertyInfo = type.GetProperty(FieldDescriptor4Name.Get(field));

                if(propertyInfo is null)
                {
                    var args = new string[EmbeddedData.ReadInt32(32340)];
                    args[EmbeddedData.ReadInt32(32344)] = ProgramDescriptorName.Get(descriptor);
                    args[EmbeddedData.ReadInt32(32348)] = FieldDescriptor4Name.Get(field);

                    throw new IncidentException(
                        IdentityFactory.Parse("SZYF87AP"), args
                    );
                }

                object? complexValue = NullValueHolder.Value;

                // An empty slot is never decoded: both empty cases only advance by a fixed length
                // and leave the null placeholder. The FieldDescriptor4Required flag only decides which of
                // the two lengths applies. A non-empty slot recurses with the property's declared
                // type.
                if(!FieldDescriptor4Required.Get(field) && LookupTables.IsEmpty(buffer, index))
                {
                    length = EmbeddedData.ReadInt32(32352);
                }
                else if(LookupTables.IsEmpty(buffer, index))
                {
                    length = EmbeddedData.ReadInt32(32356);
                }
                else
                {
                    length = DeserializeComplex(buffer, index, propertyInfo.PropertyType, FieldDescriptor4Pcr.Get(field), binding, registry,
                        versions, out complexValue);
                }

                index += length;
                total += length;
                values[i - EmbeddedData.ReadInt32(32360)] = complexValue;

                continue;
            }

            // The FieldDescriptor4Collective kind, compared against an embedded threshold, separates single
            // values from lists and sets.
            var collective = FieldDescriptor4Collective.Get(field);
            bool single;

            if((byte) collective <= (uint) EmbeddedData.ReadInt32(32364))
            {
                single = EmbeddedData.ReadInt32(32368) != 0;
            }
            else
            {
                single = EmbeddedData.ReadInt32(32372) != 0;
            }

            if(!single)
            {
                var propertyInfo = type.GetProperty(FieldDescriptor4Name.Get(field));

                if(propertyInfo is null)
                {
                    var args = new string[EmbeddedData.ReadInt32(32376)];
                    args[EmbeddedData.ReadInt32(32380)] = ProgramDescriptorName.Get(descriptor);
                    args[EmbeddedData.ReadInt32(32384)] = FieldDescriptor4Name.Get(field);

                    throw new IncidentException(
                        IdentityFactory.Parse("K6ELOG16"), args
                    );
                }

                // One kind code selects a list and every other collection kind a set. Both are
                // decoded against the property's declared type with the field's own pcr.
                if((byte) FieldDescriptor4Collective.Get(field) == EmbeddedData.ReadInt32(32388))
                {
                    object? listValue = NullValueHolder.Value;

                    if(!FieldDescriptor4Required.Get(field) && LookupTables.IsEmpty(buffer, index))
                    {
                        length = EmbeddedData.ReadInt32(32392);
                    }
                    else
                    {
                        length = DeserializeList(buffer, index, propertyInfo.PropertyType, FieldDescriptor4Pcr.Get(field), binding, registry, versions, out listValue);
                    }

                    index += length;
                    total += length;
                    values[i - EmbeddedData.ReadInt32(32396)] = listValue;
                }
                else
                {
                    length = DeserializeSet(buffer, index, propertyInfo.PropertyType, FieldDescriptor4Pcr.Get(field), binding, registry, versions, out var setValue);
                    index += length;
                    total += length;
                    values[i - EmbeddedData.ReadInt32(32400)] = setValue;
                }
            }
            else
            {
                // A field of this kind holds a primitive array, except for the one element
                // primitive excluded here, which falls through to the scalar read below. A
                // non-empty slot goes to DeserializeSmall using the field's element primitive from
                // FieldDescriptor4Primitive.
                if((byte) FieldDescriptor4Collective.Get(field) == EmbeddedData.ReadInt32(32404)
                   && (byte) FieldDescriptor4Primitive.Get(field) != EmbeddedData.ReadInt32(32408))
                {
                    object? arrayValue = NullValueHolder.Value;

                    if(!FieldDescriptor4Required.Get(field) && LookupTables.IsEmpty(buffer, index))
                    {
                        length = EmbeddedData.ReadInt32(32412);
                    }
                    else
                    {
                        length = DeserializeSmall(buffer, index, FieldDescriptor4Primitive.Get(field), out arrayValue);
                    }

                    index += length;
                    total += length;
                    values[i - EmbeddedData.ReadInt32(32416)] = arrayValue;

                    continue;
                }

                // Plain scalar: FieldDescriptor4Primitive gives the primitive kind that ReadValue narrows the raw
                // number or text to.
                length = ReadValue(buffer, index, FieldDescriptor4Primitive.Get(field), out var value);
                index += length;
                total += length;

                // For an enum field, the enum type is resolved from the registry by pcr and field
                // name, and the decoded value is parsed through its text form. Enum.TryParse also
                // accepts numeric text, so a stored 2 becomes the member whose value is 2, and an
                // undefined number such as 99 still parses. Whether case is ignored comes from
                // embedded data. A null value skips the conversion and is stored as null.
                if((byte) FieldDescriptor4Collective.Get(field) == EmbeddedData.ReadInt32(32420) && value is not null)
                {
                    var enumType = MemberTypeResolver.Get(registry, pcr, FieldDescriptor4Name.Get(field));

                    if(enumType is null)
                    {
                        var args = new string[EmbeddedData.ReadInt32(32424)];
                        args[EmbeddedData.ReadInt32(32428)] = ProgramDescriptorName.Get(descriptor);
                        args[EmbeddedData.ReadInt32(32432)] = FieldDescriptor4Name.Get(field);

                        throw new IncidentException(
                            IdentityFactory.Parse("LI7ZWTD7"), args
                        );
                    }

                    if(!Enum.TryParse(enumType, value.ToString(), EmbeddedData.ReadInt32(32436) != 0, out var converted))
                    {
                        var args = new string[EmbeddedData.ReadInt32(32440)];
                        args[EmbeddedData.ReadInt32(32444)] = ProgramDescriptorName.Get(descriptor);
                        args[EmbeddedData.ReadInt32(32448)] = FieldDescriptor4Name.Get(field);

                        throw new IncidentException(
                            IdentityFactory.Parse("5TDY9R6W"), args
                        );
                    }

                    value = converted;
                }

                values[i - EmbeddedData.ReadInt32(32452)] = value;
            }
        }

        // Only an interface type is resolved to a concrete type, through the registry by its full
        // name and pcr. A resolution to object means no concrete type is known, and the record is
        // refused.
        var realType = type.IsInterface ? TypeRegistryFind.Get(registry, type.FullName, pcr) : type;

        if(TypeEquality.AreEqual(realType, ObjectTypeProvider.Value))
        {
            var args = new string[EmbeddedData.ReadInt32(32464)];
            args[EmbeddedData.ReadInt32(32468)] = type.FullName ?? "null";

            throw new IncidentException(
                IdentityFactory.Parse("HQ03UWY0"), args
            );
        }

        // Activator.CreateInstance with an argument array considers public constructors and throws
        // MissingMethodException when none accepts these values.
        var instance = Activator.CreateInstance(realType, values);

        if(instance is null)
        {
            throw new IncidentException(
                IdentityFactory.Parse("2MJ086P2"), Array.Empty<string>()
            );
        }

        // Convert.ToInt32 throws OverflowException if the stored identity does not fit an int.
        // Identity 0 returns the fresh instance unregistered. Any other identity is added to the
        // shared VersionIndex under pcr, and the result unwrapped from that call is what the
        // caller receives.
        var id = Convert.ToInt32(pcrHash);

        into = id == 0 ? instance : VersionEntryInstance.Get(versions.AddEntry(pcr, new VersionEntry(id, instance)));

        // total covers the header, identity, version and every field, which is how the parent call
        // knows where the next value begins.
        return total;
    }

    /// <summary>
    /// Decodes one scalar at index, based on the state LookupTables.State reports for that
    /// position, and returns the bytes consumed. A state that carries no value leaves into null.
    /// </summary>
    static
    int
    ReadValue(byte[] buffer, int index, Primitive primitive, out object? into)
    {
        into = null;
        // Starting length returned by branches that read nothing themselves.
        var length = EmbeddedData.ReadInt32(32472);

        switch(LookupTables.State(buffer, index))
        {
            case LogState.Created:
            {
                // The tag byte selects the width. Tags at or above one embedded bound read as
                // Int32, tags at or below another read as Int8, and tags in between are offset
                // from a base to pick one of eight fixed widths. Any other offset throws.
                var tag = buffer[index];
                object number;

                if(tag >= EmbeddedData.ReadInt32(32476))
                {
                    number = LookupTables.ReadInt32(buffer, index, out length);
                }
                else if(tag <= EmbeddedData.ReadInt32(32480))
                {
                    number = LookupTables.ReadInt8(buffer, index, out length);
                }
                else
                {
                    switch(tag - EmbeddedData.ReadInt32(32484))
                    {
                        case 0:
                            number = LookupTables.ReadInt8(buffer, index, out length);
                            break;
                        case 1:
                            number = LookupTables.ReadUInt8(buffer, index, out length);
                            break;
                        case 2:
                            number = LookupTables.ReadInt16(buffer, index, out length);
                            break;
                        case 3:
                            number = LookupTables.ReadUInt16(buffer, index, out length);
                            break;
                        case 4:
                            number = LookupTables.ReadInt32(buffer, index, out length);
                            break;
                        case 5:
                            number = LookupTables.ReadUInt32(buffer, index, out length);
                            break;
                        case 6:
                            number = LookupTables.ReadUInt64(buffer, index, out length);
                            break;
                        case 7:
                            number = LookupTables.ReadInt64(buffer, index, out length);
                            break;
                        default:
                            throw new IncidentException(
                                IdentityFactory.Parse("TWD7WZ3F"), Array.Empty<string>()
                            );
                    }
                }

                // The raw number is converted to the declared primitive with Convert, which throws
                // OverflowException when it does not fit; 70000 read for a UInt16 field fails this
                // way. Int64 and AutoNumber both become long. Non-numeric kinds throw
                // ArgumentOutOfRangeException.
                into = number;

                switch(primitive)
                {
                    case Primitive.Char:
                        number = Convert.ToChar(into);
                        break;
                    case Primitive.SByte:
                        number = Convert.ToSByte(into);
                        break;
                    case Primitive.Byte:
                        number = Convert.ToByte(into);
                        break;
                    case Primitive.Int16:
                        number = Convert.ToInt16(into);
                        break;
                    case Primitive.UInt16:
                        number = Convert.ToUInt16(into);
                        break;
                    case Primitive.Int32:
                        number = Convert.ToInt32(into);
                        break;
                    case Primitive.UInt32:
                        number = Convert.ToUInt32(into);
                        break;
                    case Primitive.Int64:
                    case Primitive.AutoNumber:
                        number = Convert.ToInt64(into);
                        break;
                    case Primitive.UInt64:
                        number = Convert.ToUInt64(into);
                        break;
                    case Primitive.DateTime:
                        // DateTime reads the same position as an Int64 tick count and builds the
                        // value from it; length comes from that read.
                        number = new DateTime(LookupTables.ReadInt64(buffer, index, out length));
                        break;
                    case Primitive.Single:
                    case Primitive.Double:
                    case Primitive.Decimal:
                    case Primitive.String:
                    case Primitive.Guid:
                    case Primitive.Bytes:
                    case Primitive.DateTimeOffset:
                    case Primitive.TimeSpan:
                    case Primitive.Geography:
                    case Primitive.Geometry:
                    case Primitive.Biometric:
                    case Primitive.Genetic:
                    case Primitive.Time:
                    case Primitive.Lid8:
                    case Primitive.Empty:
                    case Primitive.Object:
                    case Primitive.DbNull:
                    case Primitive.Boolean:
                        throw new ArgumentOutOfRangeException(nameof(primitive), primitive, "Not a number");
                    default:
                        throw new ArgumentOutOfRangeException(nameof(primitive), primitive, PrimitiveMessage.Value);
                }

                into = number;
                break;
            }
            case LogState.Closed:
                into = LookupTables.ReadBoolean(buffer, index, out length);
                break;
            case LogState.Flushed:
            {
                // The tag byte decides whether the value is read as a float or a double.
                var tag = buffer[index];

                if(tag == EmbeddedData.ReadInt32(32488))
                {
                    into = LookupTables.ReadSingle(buffer, index, out length);
                }

                if(tag == EmbeddedData.ReadInt32(32492))
                {
                    into = LookupTables.ReadDouble(buffer, index, out length);
                }

                break;
            }
            case LogState.Locked:
                // Guid and decimal values are carried as text and parsed only when the declared
                // primitive code matches. Guid.Parse throws FormatException on bad text, and
                // decimal.Parse reads the invariant-culture text that the serializer writes.
                into = LookupTables.ReadString(buffer, index, out length);

                if((byte) primitive == EmbeddedData.ReadInt32(32496))
                {
                    into = Guid.Parse(Convert.ToString(into, CultureInfo.InvariantCulture)!);
                }

                if((byte) primitive == EmbeddedData.ReadInt32(32500))
                {
                    into = decimal.Parse(Convert.ToString(into, CultureInfo.InvariantCulture)!, CultureInfo.InvariantCulture);
                }

                break;
            case LogState.Unlocked:
                into = LookupTables.ReadBytes(buffer, index, out length);
                break;
            case LogState.Committed:
            case LogState.Aborted:
                // Values in these two states are refused rather than decoded.
                throw new IncidentException(
                    IdentityFactory.Parse("F3A1WCZT"), Array.Empty<string>()
                );
            case LogState.Recovered:
            {
                // An extension value is read as a timestamp only when its header code matches.
                var header = LookupTables.ReadExtension(buffer, index, out length);

                if(PayloadHeaderTypeCode.Code(ref header) == EmbeddedData.ReadInt32(32504))
                {
                    into = LookupTables.ReadTimestamp(buffer, index, out length);
                }

                break;
            }
            case LogState.Unset:
            case LogState.Opened:
                // No value: into stays null, which DeserializeComplex refuses for the identity and
                // version and stores as null for ordinary fields.
                length = EmbeddedData.ReadInt32(32508);
                break;
            default:
                length = EmbeddedData.ReadInt32(32512);
                break;
        }

        return length;
    }

    /// <summary>
    /// Builds a collection for a declared type with exactly one generic argument. An instance of
    /// the ListTypeProvider generic type is closed over that element type and filled through
    /// ListAccessor. A count header is followed by that many records, each read with
    /// DeserializeComplex and the same pcr, so every element shares one descriptor. A count of zero
    /// gives an empty collection, not null. The return value includes the header bytes.
    /// </summary>
    static
    int
    DeserializeList(byte[] buffer, int index, Type constraint, int pcr, BindingBase binding, ITypeRegistry registry, VersionIndex versions, out object? into)
    {
        if(!constraint.IsGenericType)
        {
            throw new IncidentException(
                IdentityFactory.Parse("VH8OSGS7"), Array.Empty<string>()
            );
        }

        var elementType = constraint.GetGenericArguments().Single();
        var listGenericType = Type.GetTypeFromHandle(ListTypeProvider.Handle())!;
        // MakeGenericType needs an array with exactly one type per generic parameter, filled in
        // here with the element type.
        var typeArguments = TypeArrayFactory.Create(EmbeddedData.ReadInt32(32516));
        typeArguments[EmbeddedData.ReadInt32(32520)] = elementType;

        var list = Activator.CreateInstance(listGenericType.MakeGenericType(typeArguments));

        if(list is null)
        {
            throw new IncidentException(
                IdentityFactory.Parse("0XPSL6NW"), Array.Empty<string>()
            );
        }

        var innards = ListAccessor.AsList(list);

        if(innards is null)
        {
            throw new IncidentException(
                IdentityFactory.Parse("6RLXE5EZ"), Array.Empty<string>()
            );
        }

        var count = LookupTables.ReadLength(buffer, index, out var length);
        var total = length;
        index += length;

        for(var j = EmbeddedData.ReadInt32(32524); j < count; j += EmbeddedData.ReadInt32(32528))
        {
            length = DeserializeComplex(buffer, index, elementType, pcr, binding, registry, versions, out var value);
            index += length;
            total += length;

            innards.Add(value);
        }

        into = innards;

        return total;
    }

    /// <summary>
    /// Uses the same byte layout and error identities as DeserializeList. The only difference is
    /// that the collection is built from the HashSetTypeProvider generic type.
    /// </summary>
    static
    int
    DeserializeSet(byte[] buffer, int index, Type constraint, int pcr, BindingBase binding, ITypeRegistry registry, VersionIndex versions, out object? into)
    {
        if(!constraint.IsGenericType)
        {
            throw new IncidentException(
                IdentityFactory.Parse("VH8OSGS7"), Array.Empty<string>()
            );
        }

        var elementType = constraint.GetGenericArguments().Single();
        var setGenericType = Type.GetTypeFromHandle(HashSetTypeProvider.Handle())!;
        var typeArguments = TypeArrayFactory.Create(EmbeddedData.ReadInt32(32532));
        typeArguments[EmbeddedData.ReadInt32(32536)] = elementType;

        var set = Activator.CreateInstance(setGenericType.MakeGenericType(typeArguments));

        if(set is null)
        {
            throw new IncidentException(
                IdentityFactory.Parse("0XPSL6NW"), Array.Empty<string>()
            );
        }

        var innards = ListAccessor.AsList(set);

        if(innards is null)
        {
            throw new IncidentException(
                IdentityFactory.Parse("6RLXE5EZ"), Array.Empty<string>()
            );
        }

        var count = LookupTables.ReadLength(buffer, index, out var length);
        var total = length;
        index += length;

        for(var j = EmbeddedData.ReadInt32(32540); j < count; j += EmbeddedData.ReadInt32(32544))
        {
            length = DeserializeComplex(buffer, index, elementType, pcr, binding, registry, versions, out var value);
            index += length;
            total += length;

            innards.Add(value);
        }

        into = innards;

        return total;
    }

    /// <summary>
    /// Maps the declared primitive kind to its element type so ReadArray allocates a typed array;
    /// Int16 gives short[] and String gives string[]. Kinds with no mapping throw, and values
    /// outside the known kinds throw a separate error.
    /// </summary>
    static
    int
    DeserializeSmall(byte[] buffer, int index, Primitive primitive, out object? into)
    {
        switch(primitive)
        {
            case Primitive.Boolean:
                return ReadArray<bool>(buffer, index, primitive, out into);
            case Primitive.Char:
                return ReadArray<char>(buffer, index, primitive, out into);
            case Primitive.SByte:
                return ReadArray<sbyte>(buffer, index, primitive, out into);
            case Primitive.Byte:
                return ReadArray<byte>(buffer, index, primitive, out into);
            case Primitive.Int16:
                return ReadArray<short>(buffer, index, primitive, out into);
            case Primitive.UInt16:
                return ReadArray<ushort>(buffer, index, primitive, out into);
            case Primitive.Int32:
                return ReadArray<int>(buffer, index, primitive, out into);
            case Primitive.UInt32:
                return ReadArray<uint>(buffer, index, primitive, out into);
            case Primitive.Int64:
                return ReadArray<long>(buffer, index, primitive, out into);
            case Primitive.UInt64:
                return ReadArray<ulong>(buffer, index, primitive, out into);
            case Primitive.Single:
                return ReadArray<float>(buffer, index, primitive, out into);
            case Primitive.Double:
                return ReadArray<double>(buffer, index, primitive, out into);
            case Primitive.DateTime:
                return ReadArray<DateTime>(buffer, index, primitive, out into);
            case Primitive.String:
                return ReadArray<string>(buffer, index, primitive, out into);
            case Primitive.Guid:
                return ReadArray<Guid>(buffer, index, primitive, out into);
            case Primitive.Decimal:
                return ReadArray<decimal>(buffer, index, primitive, out into);
            case Primitive.Empty:
            case Primitive.Object:
            case Primitive.DbNull:
            case Primitive.AutoNumber:
            case Primitive.Bytes:
            case Primitive.DateTimeOffset:
            case Primitive.TimeSpan:
            case Primitive.Geography:
            case Primitive.Geometry:
            case Primitive.Biometric:
            case Primitive.Genetic:
            case Primitive.Time:
            case Primitive.Lid8:
                throw new IncidentException(
                    IdentityFactory.Parse("NVUNBKY9"), Array.Empty<string>()
                );
            default:
                throw new IncidentException(
                    IdentityFactory.Parse("FYRXV4GZ"), Array.Empty<string>()
                );
        }
    }

    /// <summary>
    /// Reads a count header followed by that many scalars, each decoded with ReadValue under the
    /// same primitive kind. Returns the bytes consumed, header included.
    /// </summary>
    static
    int
    ReadArray<A>(byte[] buffer, int index, Primitive primitive, out object? into)
    {
        var size = LookupTables.ReadLength(buffer, index, out var length);
        var total = length;
        index += length;

        // A count larger than the remaining bytes is refused before allocating. A header claiming
        // 50 elements with 20 bytes left throws here instead of requesting an array larger than
        // the data.
        if(size > (uint) (buffer.Length - index))
        {
            throw new ArgumentOutOfRangeException(nameof(buffer), size, "Array length exceeds the remaining data");
        }

        var each = new A[(int) size];

        for(var j = EmbeddedData.ReadInt32(32548); j < size; j += EmbeddedData.ReadInt32(32552))
        {
            length = ReadValue(buffer, index, primitive, out var value);

            index += length;
            total += length;

            // Unboxing requires the exact boxed type. ReadValue's Convert narrowing supplies it
            // for integer kinds: Int16 comes back as a boxed short, so the cast to short succeeds.
            each[j] = (A) value!;
        }

        into = each;

        return total;
    }
}
