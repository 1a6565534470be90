/*
 * Serializes objects by reflection into a per-thread byte buffer, using a descriptor found through
 * each type's PcrHash property and the BindingBase. Each entry point calls Write. Write sends a
 * single record to WriteObject and an enumerable of records to WriteCollection. WriteObject walks
 * the descriptor's fields in order and recurses into Write, WriteCollection, WriteValues or
 * WriteValue, depending on each field's settings. Every writer takes the buffer by ref so that a
 * grown buffer reaches the caller, and returns the bytes it wrote, which the caller adds to its
 * offset; failures throw IncidentException with a code.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

internal static class PayloadSerializer
{
    /// <summary>
    /// A null input returns an empty array without touching the thread buffer. Otherwise the
    /// written bytes are copied out, so the result stays valid after the buffer is reused.
    /// </summary>
    internal static byte[] Serialize<C>(C? compositor, BindingBase parser)
    {
        if (compositor == null) return Array.Empty<byte>();

        var buffer = ThreadBuffers.GetBuffer();
        var length = Write(ref buffer, EmbeddedData.ReadInt32(34040), compositor, typeof(C), parser);
        return LookupTables.ToArray(buffer, length);
    }

    /// <summary>
    /// Does the same as Serialize, but takes the runtime type in i for callers that hold only an
    /// object.
    /// </summary>
    internal static byte[] SerializeUntyped(object? v, Type i, BindingBase y)
    {
        if (v == null) return Array.Empty<byte>();

        var buffer = ThreadBuffers.GetBuffer();
        var length = Write(ref buffer, EmbeddedData.ReadInt32(34044), v, i, y);
        return LookupTables.ToArray(buffer, length);
    }

    /// <summary>
    /// Returns a view over the thread buffer itself rather than a copy, so its bytes hold only
    /// until the next serialization on this thread; the segment's length is the count Write
    /// reports.
    /// </summary>
    public static ArraySegment<byte> SerializeToSegment<C>(C? compositor, BindingBase parser)
    {
        var x = ThreadBuffers.GetBuffer();
        var internalOffset = Write(ref x, EmbeddedData.ReadInt32(34048), compositor, typeof(C), parser);
        return new ArraySegment<byte>(x, EmbeddedData.ReadInt32(34052), internalOffset);
    }

    /// <summary>
    /// If i is assignable to the enumerable type from EnumerableTypeProvider, the element type
    /// comes from its single generic argument, and Single throws when there are none or several.
    /// That type's PcrHash value then selects the descriptor from y.
    /// </summary>
    private static int Write(ref byte[] buffer, int offset, object v, Type i, BindingBase y)
    {
        var hyper = Type.GetTypeFromHandle(EnumerableTypeProvider.GetHandle()).GetTypeInfo().IsAssignableFrom(i.GetTypeInfo());
        var type = hyper ? i.GetGenericArguments().Single() : i;
        var pcrHash = type.GetProperty("PcrHash", (BindingFlags)EmbeddedData.ReadInt32(34056));
        // A type with no PcrHash property matching the binding flags throws ADY019QC, with the
        // type name as its only argument.
        if (pcrHash == null)
        {
            var args = new string[EmbeddedData.ReadInt32(34060)];
            args[EmbeddedData.ReadInt32(34064)] = type.Name;
            throw new IncidentException(IdentityFactory.Create("ADY019QC"), args);
        }

        var property = pcrHash.GetValue(v);
        if (property == null) throw new IncidentException(IdentityFactory.Create("DSWLCI5J"), Array.Empty<string>());
        var pcr = property;
        // The unboxed PcrHash value keys the descriptor lookup in y, and a miss throws 36XJETMG.
        var cp = BindingBaseFind.Get(y, (int)pcr);
        if (cp == null) throw new IncidentException(IdentityFactory.Create("36XJETMG"), Array.Empty<string>());
        var info = cp;
        // For a collection, WriteCollection looks up the descriptor again by the same key instead
        // of reusing info.
        return hyper ? WriteCollection(ref buffer, offset, v, (int)pcr, y) : WriteObject(ref buffer, offset, v, i, info, y);
    }

    /// <summary>
    /// Lays out a count, then the ReadHash integer, then one entry per descriptor field in
    /// descriptor order, so a reader must take the fields in that same order. Nested records and
    /// lists are written inline.
    /// </summary>
    private static int WriteObject(ref byte[] buffer, int offset, object v, Type i, IProgramDescriptor info, BindingBase y)
    {
        var offset1 = offset;
        // The count is the descriptor's field count plus a fixed number read from EmbeddedData,
        // not a byte length.
        offset += LookupTables.WriteCount(ref buffer, offset, ProgramDescriptorSignatures.Get(info).Count + EmbeddedData.ReadInt32(34068));

        //get the ReadHash property
        var prop = i.GetProperty("ReadHash");
        // A missing ReadHash property and a null value both end in TO26IA7C.
        var property = prop?.GetValue(v);
        if (property == null) throw new IncidentException(IdentityFactory.Create("TO26IA7C"), Array.Empty<string>());

        var pcr = property;
        offset += LookupTables.WriteInt32(ref buffer, offset, (int)pcr);

        foreach (var fieldInfo in ProgramDescriptorSignatures.Get(info))
        {
            //Each field is read by name
            var property1 = i.GetProperty(FieldDescriptor4Name.Get(fieldInfo));

            // A field with no matching property on the type takes NullValueHolder.Value instead of
            // failing.
            var property2 = property1 == null ? NullValueHolder.Value : property1.GetValue(v);

            var value = property2;
            // When FieldDescriptor4Required reports the field's flag as set, a null value stops
            // serialization with ALATMZGV naming the field; otherwise the null is written as a
            // null marker.
            if (value == null)
                if (FieldDescriptor4Required.Get(fieldInfo))
                {
                    var args = new string[EmbeddedData.ReadInt32(34072)];
                    args[EmbeddedData.ReadInt32(34076)] = FieldDescriptor4Name.Get(fieldInfo);
                    throw new IncidentException(IdentityFactory.Create("ALATMZGV"), args);
                }
            if (value == null)
            {
                offset += LookupTables.WriteNull(ref buffer, offset);
            }
            else if (FieldDescriptor4Pcr.Get(fieldInfo) != 0 &&
                     FieldDescriptor4Collective.Get(fieldInfo) == 0)
            {
                // A nonzero FieldDescriptor4Pcr key with a zero FieldDescriptor4Collective kind marks a nested
                // record. Write re-derives the type from the value itself, so the value's own
                // PcrHash picks its descriptor.
                var type = value.GetType();
                offset += Write(ref buffer, offset, value, type, y);
            }
            else
            {
                // The flag depends only on whether the kind byte is at or below a fixed threshold,
                // and it picks between the list path and the single-value path.
                var collective = FieldDescriptor4Collective.Get(fieldInfo);
                var flag = (byte)collective <= EmbeddedData.ReadInt32(34080)
                    ? EmbeddedData.ReadInt32(34084) != 0
                    : EmbeddedData.ReadInt32(34088) != 0;

                if (!flag)
                {
                    // Without the flag, a zero FieldDescriptor4Pcr key writes a list of values of
                    // the field's primitive kind; any other key writes a list of records under
                    // that key.
                    offset += FieldDescriptor4Pcr.Get(fieldInfo) == 0
                        ? WriteValues(ref buffer, offset, value, FieldDescriptor4Primitive.Get(fieldInfo))
                        : WriteCollection(ref buffer, offset, value, FieldDescriptor4Pcr.Get(fieldInfo), y);
                }
                else
                {
                    // With the flag, one kind/primitive pairing is still written as a value list,
                    // but a generic value such as a List<int> is first rejected with DJTUSOZ5.
                    // Every other case writes a single value.
                    if ((byte)FieldDescriptor4Collective.Get(fieldInfo) == EmbeddedData.ReadInt32(34092) &&
                        (byte)FieldDescriptor4Primitive.Get(fieldInfo) != EmbeddedData.ReadInt32(34096))
                    {
                        if (value.GetType().IsGenericType) throw new IncidentException(IdentityFactory.Create("DJTUSOZ5"), Array.Empty<string>());

                        offset += WriteValues(ref buffer, offset, value, FieldDescriptor4Primitive.Get(fieldInfo));
                    }
                    else
                    {
                        offset += WriteValue(ref buffer, offset, value, FieldDescriptor4Primitive.Get(fieldInfo));
                    }
                }
            }
        }

        // Gives the bytes this record used, including nested data; for example, an entry offset of
        // 10 and a final offset of 42 return 32.
        return offset - offset1;
    }

    /// <summary>
    /// Writes the element count, then each element as a record laid out by the descriptor keyed by
    /// pcr, not by the element's own type. An unknown key throws GLXMPZYK with the key as text, and
    /// a value CollectionCast cannot convert throws C6J1RJEL. An empty collection writes only the
    /// count.
    /// </summary>
    private static int WriteCollection(ref byte[] buffer, int offset, object? v, int pcr, BindingBase y)
    {
        var info = BindingBaseFind.Get(y, pcr);
        if (info == null)
        {
            var args = new string[EmbeddedData.ReadInt32(34100)];
            args[EmbeddedData.ReadInt32(34104)] = pcr.ToString();
            throw new IncidentException(IdentityFactory.Create("GLXMPZYK"), args);
        }

        var cp = info;
        var collection = CollectionCast.Cast(v);
        if (collection == null) throw new IncidentException(IdentityFactory.Create("C6J1RJEL"), Array.Empty<string>());

        var collection1 = collection;
        var offset1 = offset;
        offset += LookupTables.WriteCount(ref buffer, offset, collection1.Count);

        var i = ObjectTypeProvider.Value;
        foreach (var obj in collection1)
        {
            // When ObjectTypeProvider.Value is null, the first element's type is captured once and
            // reused, so every later element's properties are read through that first type.
            if (i == null) i = obj.GetType();
            offset += WriteObject(ref buffer, offset, obj, i, cp, y);
        }

        return offset - offset1;
    }

    /// <summary>
    /// Writes a count, then each element through WriteValue with the one primitive kind given; an
    /// empty collection writes only the count.
    /// </summary>
    private static int WriteValues(ref byte[] buffer, int offset, object? v, Primitive primitive)
    {
        var collection = CollectionCast.Cast(v);
        if (collection == null) throw new IncidentException(IdentityFactory.Create("AICAEOFE"), Array.Empty<string>());

        var collection1 = collection;
        var offset1 = offset;
        offset += LookupTables.WriteCount(ref buffer, offset, collection1.Count);
        foreach (var v1 in collection1) offset += WriteValue(ref buffer, offset, v1, primitive);

        return offset - offset1;
    }

    /// <summary>
    /// Routes each primitive kind to its LookupTables writer and returns that writer's byte count.
    /// DateTime is stored as its Ticks Int64, while Decimal and Guid are stored as their invariant
    /// text, so a reader must parse them back the same way.
    /// </summary>
    private static int WriteValue(ref byte[] buffer, int offset, object v, Primitive primitive)
    {
        switch (primitive)
        {
            case Primitive.Boolean:
                return LookupTables.WriteBoolean(ref buffer, offset,
                    (bool)v);
            case Primitive.Char:
                return LookupTables.WriteChar(ref buffer, offset,
                    (char)v);
            case Primitive.SByte:
                return LookupTables.WriteSByte(ref buffer, offset,
                    (sbyte)v);
            case Primitive.Byte:
                return LookupTables.WriteByte(ref buffer, offset,
                    (byte)v);
            case Primitive.Int16:
                return LookupTables.WriteInt16(ref buffer, offset,
                    (short)v);
            case Primitive.UInt16:
                return LookupTables.WriteUInt16(ref buffer, offset,
                    (ushort)v);
            case Primitive.Int32:
                return LookupTables.WriteInt32(ref buffer, offset,
                    (int)v);
            case Primitive.UInt32:
                return LookupTables.WriteUInt32(ref buffer, offset,
                    (uint)v);
            case Primitive.Int64:
                return LookupTables.WriteInt64(ref buffer, offset,
                    (long)v);
            case Primitive.UInt64:
                return LookupTables.WriteUInt64(ref buffer, offset,
                    (ulong)v);
            case Primitive.Single:
                return LookupTables.WriteSingle(ref buffer, offset,
                    (float)v);
            case Primitive.Double:
                return LookupTables.WriteDouble(ref buffer, offset,
                    (double)v);
            case Primitive.DateTime:
                return LookupTables.WriteInt64(ref buffer, offset,
                    DateTimeUnboxer.Unbox(v).Ticks);
            case Primitive.String:
                return LookupTables.WriteString(ref buffer, offset,
                    System.Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)!);
            case Primitive.Bytes:
                return LookupTables.WriteBytes(ref buffer, offset,
                    BinaryTransformer.Convert(v));
            case Primitive.Decimal:
            case Primitive.Guid:
                return LookupTables.WriteString(ref buffer, offset,
                    Convert.ToString(v, CultureInfo.InvariantCulture));
            // The kinds listed here are recognized but not written, and throw ZBQ6DUO1; any value
            // outside the switch throws YMVYFE14, so the two codes tell unsupported kinds from
            // unknown ones.
            case Primitive.Empty:
            case Primitive.Object:
            case Primitive.DbNull:
            case Primitive.AutoNumber:
            case Primitive.DateTimeOffset:
            case Primitive.TimeSpan:
            case Primitive.Geography:
            case Primitive.Geometry:
            case Primitive.Biometric:
            case Primitive.Genetic:
            case Primitive.Time:
            case Primitive.Lid8:
                throw new IncidentException(IdentityFactory.Create("ZBQ6DUO1"), Array.Empty<string>());


            default:
                throw new IncidentException(IdentityFactory.Create("YMVYFE14"), Array.Empty<string>());
        }
    }
}
