/*
 * Serializes query result records into a byte buffer. Records are first resolved through
 * CriteriaResolver from a feed's join, its accord group, a bind path and a set of where
 * conditions. CollectMatches walks a node's inward links recursively and merges what each link
 * finds. The Serialize overloads walk an extractor node's fields, recurse into nested outward
 * descriptors, and write each scalar by its Primitive type. All writes go to a per-thread scratch
 * buffer passed by ref, with the running offset threaded through every overload, and the buffer is
 * trimmed to the final offset.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using BelteRia.Bind.Interfaces;
using BelteRia.Identity;
using BelteRia.Reference;


namespace Ledger
{
    /// <summary>
    /// Hyper Serializer
    /// </summary>
    internal static class BindSerializer
    {

        /// <summary>
        /// When fetch is true, appends one entry built from two values read from embedded data to
        /// this thread's scratch buffer and returns Trim at the offset Append gives back; otherwise
        /// the buffer is not touched and an empty array is returned.
        /// </summary>
        internal static byte[] SerializeFlag(bool fetch)
        {
            if (fetch)
            {
                var buffer = ScratchBuffer.GetBuffer();
                int offset = LookupTables.Append(ref buffer, EmbeddedData.ReadInt32(9296), EmbeddedData.ReadInt32(9300));
                return LookupTables.Trim(buffer, offset);
            }

            return Array.Empty<byte>();
        }

        /// <summary>
        /// Builds one WhereCondition per access record from its feed, formatted type id, iteral,
        /// range and value strings; the result is a filled collection, so enumerating it twice does
        /// not rebuild it, and empty input gives an empty collection.
        /// </summary>
        static IEnumerable<IWhere> OfSort(IEnumerable<IAccessRecord> sorts)
        {
            var arr = new Collection<IWhere>();
            foreach (var item in sorts)
            {
                // The values arrive as a list and are copied element by element into the string
                // array that WhereCondition receives.
                var value = new List<string>(item.Method.GetItemStrings(EmbeddedData.ReadInt32(9304) != 0));
                var val = new string[value.Count];
                for (int j = 0; j < value.Count; j++)
                {
                    val[j] = value[j];
                }

                arr.Add(new WhereCondition(item.Union, IdFormatter.Format(item.ClassId), item.Field, item.Equate, val, EmbeddedData.ReadInt32(9316), "IDENTITY"));
            }

            return arr;

        }
        /// <summary>
        /// Resolves records for an inward link: a feed is required, and the conditions come either
        /// from the link's single value or from its sort records.
        /// </summary>
        internal static ICollection<IQuotaRecord> InwardRestrict(FilterLinkBase a, BindPath b)
        {
            if (a.Over == null)
            {
                throw new Exception("Inward.Restrict expects IFeed");
            }

            IEnumerable<IWhere>? arr;

            // A single where value takes precedence; the sort records are read only when no value
            // is set.
            if (a.Token != null)
            {
                var arw = new IWhere[1];
                arw[0] = a.Token!;
                arr = arw;
            }
            else
            {
                var sorts = a.Filters;
                if (sorts == null)
                {
                    // With neither a value nor sorts no condition can be built, so an
                    // IncidentException with no arguments is raised.
                    throw new IncidentException(IdentityFactory.FromCode("T1N67TY3"), Array.Empty<string>());
                }
                arr = OfSort(sorts);
            }

            return CriteriaResolver.ResolveRecords(a.Over.Appliance, a.Over.Element.Identifier(), b, arr);
        }

        /// <summary>Returns the records extracted for an outward descriptor.</summary>
        static IEnumerable<IQuotaRecord> OutwardRestrict(IFieldDescriptor3 a, BindPath b)
        {
            if (a.Over == null)
            {
                throw new Exception("Outward.Restrict expects IFeed");
            }

            // Unlike the inward case there is no single-value shortcut; the conditions always come
            // from the criterion records.
            return CriteriaResolver.ResolveRecords(a.Over.Appliance, a.Over.Element.Identifier(), b, OfSort(a.Filters));
        }

        /// <summary>
        /// A node without inward links returns the input records unchanged. Otherwise, for each
        /// link, every record is restricted through that link, the results are merged into found,
        /// found is passed to the link's target recursively, and the nested result is merged into
        /// matches.
        /// </summary>
        internal static IEnumerable<IQuotaRecord> CollectMatches(ICollection<IQuotaRecord> records, long depth, bool whole, IExtractorNode node, IExtractorNode? root = null)
        {
            if (node.Inwards.Count == 0)
            {
                return records;
            }

            var matches = new List<IQuotaRecord>();
            foreach (var link in node.Inwards)
            {
                // Once a cyclic link has set root, a cyclic link met again at that same node is
                // skipped, which stops the recursion from going round the cycle.
                if (root != null && link.Circular && object.Equals(node, root))
                {
                    continue;
                }

                // The first cyclic link fixes the current node as root, and root is then passed
                // down to every recursive call.
                if (root == null && link.Circular)
                {
                    root = node;
                }

                var found = new List<IQuotaRecord>();
                foreach (var record in records)
                {
                    node.Bind<IOperationBatch>(record.Record);
                    // The path runs over the record's Lower and upper bounds at the given depth;
                    // the link's open flag only takes effect when whole is also true.
                    var restricted = new List<IQuotaRecord>(InwardRestrict((FilterLinkBase)link, node.Appliance.Schedule(record.Lower, record.Upper, depth, link.ModelledAsWas & whole)));
                    // The smaller list is always passed first, with a different flag read from
                    // embedded data for each order; for example found with 2 records and
                    // restricted with 5 goes as MergeRecords(found, restricted, ...).
                    found = found.Count <= restricted.Count
                        ? CriteriaResolver.MergeRecords(found, restricted, EmbeddedData.ReadInt32(9276) != 0)
                        : CriteriaResolver.MergeRecords(restricted, found, EmbeddedData.ReadInt32(9272) != 0);
                }

                var nested = new List<IQuotaRecord>(CollectMatches(found, depth, whole, link.Over, root));
                matches = matches.Count <= nested.Count
                    ? CriteriaResolver.MergeRecords(matches, nested, EmbeddedData.ReadInt32(9284) != 0)
                    : CriteriaResolver.MergeRecords(nested, matches, EmbeddedData.ReadInt32(9280) != 0);
            }

            return matches;
        }

        /// <summary>
        /// Writes the records into the scratch buffer starting at an offset read from embedded
        /// data. When g is true a count of the records is appended first, so it comes before them,
        /// and the buffer is then trimmed at the offset after the last write.
        /// </summary>
        internal static byte[] SerializeNodes(IReadOnlyList<IQuotaRecord> key, IExtractorNode seek, bool g, bool x)
        {
            var buffer = ScratchBuffer.GetBuffer();
            var offset = EmbeddedData.ReadInt32(9288);
            if (g)
            {
                offset += LookupTables.Append(ref buffer, EmbeddedData.ReadInt32(9292), key.Count);
            }
            offset = Serialize(key, seek, ref buffer, offset, x);
            return LookupTables.Trim(buffer, offset);
        }


        /// <summary>Tx serializer.</summary>
        /// <param name="key">Datum or In.</param>
        /// <param name="m">Durable memory.</param>
        /// <param name="o">Offset of buffer.</param>
        /// <param name="seek">Journal</param>
        /// <param name="whole">Wholistic uptake</param>
        /// <returns>Offset of the buffer after the last write.</returns>
        static int Serialize(IEnumerable<IQuotaRecord> key, IExtractorNode seek, ref byte[] m, int o, bool whole)
        {
            // The seek cursor is updated with each record's feed before its fields are written.
            // The feed's description, turned into bytes and then into an Int32, becomes the id
            // written in the record header.
            foreach (var item in key)
            {
                seek.Bind<IOperationBatch>(item.Record);
                var buffer = ByteHelper.ToBytes(item.Record.Description());
                o = Serialize(seek, ref m, o, item.Lower, item.Upper, whole, ByteHelper.ToInt32(buffer));
            }

            return o;
        }

        static int Serialize(IExtractorNode seek, ref byte[] m, int o, long lower, long upper, bool whole, int id)
        {
            // The sorted copy is used only for its count; the loop below walks seek.Children in its
            // own order.
            var fields = new List<IFieldDescriptor2>(seek.Children);
            fields.Sort();
            // Record header: the field count plus a value read from embedded data, followed by the
            // id as an Int32.
            o += LookupTables.Append(ref m, o, fields.Count + EmbeddedData.ReadInt32(9320));
            o += LookupTables.WriteInt32(ref m, o, id);
            foreach (var field in seek.Children)
            {
                if (field.Reference)
                {
                    // A nested field recurses into the outward overload over this record's bounds;
                    // the path is marked whole only when both the outward descriptor and the
                    // caller ask for it.
                    o = Serialize(field.Owner, ref m, o, seek.Appliance.Schedule(lower, upper, EmbeddedData.ReadInt32(9324), field.Owner.ModelledAsWas & whole), whole);
                }
                else
                {
                    var values = new List<object>(field.Method.GetItems(EmbeddedData.ReadInt32(9328) != 0));
                    if (!field.Collection)
                    {
                        // A non-array field may hold no more values than a limit read from
                        // embedded data; more raises an IncidentException carrying the count as a
                        // string argument.
                        if (values.Count > EmbeddedData.ReadInt32(9332))
                        {
                            ShortId error = IdentityFactory.FromCode("WO9M7T9Q");
                            var args = new string[EmbeddedData.ReadInt32(9336)];
                            args[EmbeddedData.ReadInt32(9340)] = values.Count.ToString();
                            throw new IncidentException(error, args);
                        }
                    }

                    if (field.Collection)
                    {
                        // Arrays get a leading element count, except when the field's primitive as
                        // a byte equals a value read from embedded data.
                        if ((byte)field.Primitive != EmbeddedData.ReadInt32(9344))
                        {
                            o += LookupTables.Append(ref m, o, values.Count);
                        }
                    }

                    if (!field.Collection)
                    {
                        if (values.Count == 0)
                        {
                            // A non-array field with no values gets a bare Append entry in place
                            // of a value, and the loop moves on to the next field.
                            o += LookupTables.Append(ref m, o);
                            continue;
                        }
                    }

                    foreach (var value in values)
                    {
                        // The scalar overload returns the number of bytes it wrote, not a new
                        // offset, so o is advanced by adding it.
                        o += Serialize(field, ref m, o, field.Primitive, value);
                    }
                }
            }

            return o;
        }

        /// <summary>
        /// Writes one scalar and returns its byte length. A null value writes a bare Append entry
        /// whatever the field's type; otherwise the field's Primitive picks the encoding,
        /// converting the value with Convert or the matching converter first.
        /// </summary>
        static int Serialize(IFieldDescriptor2 field, ref byte[] m, int o, Primitive primitive, object value)
        {
            int length = EmbeddedData.ReadInt32(9348);
            if (value == null)
            {
                length += LookupTables.Append(ref m, o);
                return length;
            }

            switch (field.Primitive)
            {
                case Primitive.Boolean:
                    length = LookupTables.WriteBoolean(ref m, o, Convert.ToBoolean(value));
                    break;
                case Primitive.Char:
                    length = LookupTables.WriteChar(ref m, o, Convert.ToChar(value));
                    break;
                case Primitive.SByte:
                    length = LookupTables.WriteSByte(ref m, o, Convert.ToSByte(value));
                    break;
                case Primitive.Byte:
                    length = LookupTables.WriteByte(ref m, o, Convert.ToByte(value));
                    break;
                case Primitive.Int16:
                    length = LookupTables.WriteInt16(ref m, o, Convert.ToInt16(value));
                    break;
                case Primitive.UInt16:
                    length = LookupTables.WriteUInt16(ref m, o, Convert.ToUInt16(value));
                    break;
                case Primitive.Int32:
                    length = LookupTables.WriteInt32(ref m, o, Convert.ToInt32(value));
                    break;
                case Primitive.UInt32:
                    length = LookupTables.WriteUInt32(ref m, o, Convert.ToUInt32(value));
                    break;
                case Primitive.UInt64:
                    length = LookupTables.WriteUInt64(ref m, o, Convert.ToUInt64(value));
                    break;
                case Primitive.Int64:
                case Primitive.AutoNumber:
                    // Int64 and AutoNumber share the same 64-bit encoding.
                    length = LookupTables.WriteInt64(ref m, o, Convert.ToInt64(value));
                    break;
                case Primitive.Single:
                    length = LookupTables.WriteSingle(ref m, o, Convert.ToSingle(value));
                    break;
                case Primitive.Double:
                    length = LookupTables.WriteDouble(ref m, o, Convert.ToDouble(value));
                    break;
                case Primitive.Decimal:
                    // Decimal is written as text in the invariant culture, so 1.5m is always
                    // written as "1.5", even under a culture that uses a comma.
                    length = LookupTables.WriteString(ref m, o, Convert.ToDecimal(value).ToString(CultureInfo.InvariantCulture));
                    break;
                case Primitive.DateTime:
                    // DateTime values are converted to UTC before writing, so equal instants give
                    // the same output whatever their kind.
                    length = LookupTables.WriteDateTime(ref m, o, System.Convert.ToDateTime(value, System.Globalization.CultureInfo.InvariantCulture).ToUniversalTime());
                    break;
                case Primitive.String:
                    length = LookupTables.WriteString(ref m, o, value.ToString());
                    break;
                case Primitive.Guid:
                    // The value is parsed as a Guid and written in its default hyphenated form;
                    // text that does not parse makes Guid.Parse throw.
                    length = LookupTables.WriteString(ref m, o, Guid.Parse(value.ToString()).ToString());
                    break;
                case Primitive.Lid8:
                    length = LookupTables.WriteString(ref m, o, value.ToString());
                    break;
                case Primitive.Bytes:
                    length = LookupTables.WriteBytes(ref m, o, BinaryConverter.ToBinary(value).Binary);
                    break;
                case Primitive.Empty:
                case Primitive.Object:
                case Primitive.DbNull:
                case Primitive.DateTimeOffset:
                case Primitive.TimeSpan:
                case Primitive.Geography:
                case Primitive.Geometry:
                case Primitive.Biometric:
                case Primitive.Genetic:
                case Primitive.Time:
                    // These types have no encoding here and are rejected with an exception naming
                    // the primitive.
                    throw new Exception($"Bind.Serialize Primitive '{primitive}' not supported");
                default:
                    throw new Exception($"Bind.Serialize Primitive '{primitive}' not recognized");
            }

            return length;
        }

        /// <summary>
        /// Serializes a nested outward descriptor and returns the new offset, unlike the scalar
        /// overload. Without a query expression the record count is capped and nothing comes before
        /// the record. With one, a count prefix is written first, so zero records write only that
        /// count.
        /// </summary>
        static int Serialize(IFieldDescriptor3 a, ref byte[] m, int o, BindPath k, bool l)
        {
            var v = new List<IQuotaRecord>(OutwardRestrict(a, k));

            if (!a.Collection)
            {
                // The cap is read from embedded data; going over it raises an IncidentException
                // whose arguments hold a fixed marker and the record count.
                if (v.Count > EmbeddedData.ReadInt32(9368))
                {
                    ShortId e = IdentityFactory.FromCode("BKR89Y4R");
                    var s = new string[EmbeddedData.ReadInt32(9372)];
                    s[EmbeddedData.ReadInt32(9376)] = "NOLOGGER";
                    s[EmbeddedData.ReadInt32(9380)] = v.Count.ToString();
                    throw new IncidentException(e, s);


                }
            }

            if (a.Collection)
            {
                o += LookupTables.Append(ref m, o, v.Count);
            }

            if (v.Count != 0)
            {
                return Serialize(v, a.Over, ref m, o, l);
            }
            else
            {
                if (!a.Collection)
                {
                    // An empty result outside a query expression writes a bare Append entry where
                    // the record would be.
                    o += LookupTables.Append(ref m, o);
                }
            }

            return o;
        }

        /// <summary>
        /// Keeps one scratch array per thread, made on first use with a size read from embedded
        /// data and then reused, so every serialization on a thread starts from the same array.
        /// </summary>
        private static class ScratchBuffer
        {
            [ThreadStatic]
            private static byte[]? buffer;

            public static byte[] GetBuffer()
            {
                byte[]? a = buffer;
                if (a == null)
                {
                    a = new byte[EmbeddedData.ReadInt32(40288)];
                    buffer = a;
                }
                return a;
            }
        }
    }
}
