/*
 * Holds one record type's settings and a sorted copy of its links, and lazily builds two derived
 * views from them. BuildSnapshot and GetContract each call a static builder once and cache the
 * result in a field that nothing resets. Both builders walk Links in sorted order and choose per
 * link between a plain column, one reference column, or one column per distinct reference; extra
 * columns for entries in GraphNodeOrphans.Get(node) follow at positions after the last link. Assign walks
 * the snapshot's fields, recursing into linked descriptors before indexing their snapshots into
 * the caller's map.
 */
using BelteRia.Identity;
using BelteRia.Reference;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
#nullable enable

namespace Ledger
{
  public sealed class TypeDescriptor : IGraphNode
  {
    /// <summary>
    /// Sorted once in the constructor and never re-sorted, so both builders see links in that
    /// order.
    /// </summary>
    private readonly List<ITypeMetadata> links;

    /// <summary>
    /// Null until the first BuildSnapshot call, then holds the layout returned on every later call.
    /// </summary>
    private IDocumentNode? snapshot;

    /// <summary>
    /// Null until the first GetContract call, then holds the contract returned on every later call.
    /// </summary>
    private IProgramDescriptor? contract;

    private readonly int ordinal;

    private readonly bool principal;

    private readonly string namespaceName;

    private readonly string formal;

    private readonly IElement element;

    private readonly ShortId discoveryId;

    private readonly ShortId transactionId;

    private readonly bool partial;

    private readonly bool proxy;

    /// <summary>
    /// A copy of the dictionary given to the constructor, so later edits to the caller's dictionary
    /// are not seen here.
    /// </summary>
    private readonly IDictionary<string, IReferenceInfo?> inward;

    private readonly ICollection<IReferenceInfo> inbound = new Collection<IReferenceInfo>();

    private readonly ICollection<IReferenceInfo> outbound = new Collection<IReferenceInfo>();

    private readonly ICollection<IReferenceInfo> outboundC = new Collection<IReferenceInfo>();

    private readonly IDictionary<IReferenceInfo, OrphanKind> orphans = new Dictionary<IReferenceInfo, OrphanKind>();

    /// <summary>
    /// Plain values are stored as given; only the links and the inward map are copied.
    /// </summary>
    public TypeDescriptor(
      int layoutOrdinal,
      bool isPrincipal,
      string namespaceString,
      string formalName,
      IElement layoutType,
      ShortId layoutDiscoveryId,
      ShortId transactionId,
      bool partial,
      bool toproxy,
      IEnumerable<ITypeMetadata>? typeLinks,
      IDictionary<string, IReferenceInfo?> inward)
    {
      ordinal = layoutOrdinal;
      principal = isPrincipal;
      namespaceName = namespaceString;
      formal = formalName;
      element = layoutType;
      discoveryId = layoutDiscoveryId;
      this.transactionId = transactionId;
      this.partial = partial;
      proxy = toproxy;
      // When no links are passed, a default set from MetadataArrayFactory is used instead, so
      // links is never built from null.
      IEnumerable<ITypeMetadata>? source = typeLinks;
      if (typeLinks == null)
      {
        source = MetadataArrayFactory.Create(EmbeddedData.ReadInt32(32860));
      }

      // List.Sort with no comparer uses the default comparer of ITypeMetadata, so sorting throws
      // InvalidOperationException if the items cannot be compared.
      links = new List<ITypeMetadata>(source);
      links.Sort();
      // new Dictionary(IDictionary) copies the entries shallowly and throws ArgumentNullException
      // when inward is null.
      this.inward = new Dictionary<string, IReferenceInfo?>(inward);
    }

    public int Ordinal => ordinal;

    public bool Principal => principal;

    public string Namespace => namespaceName;

    public string Formal => formal;

    public IElement Element => element;

    public ShortId DiscoveryId => discoveryId;

    public ShortId TransactionId => transactionId;

    public bool Partial => partial;

    public bool Proxy => proxy;

    public IEnumerable<ITypeMetadata> Links => links;

    public ICollection<IReferenceInfo> Inbound => inbound;

    public ICollection<IReferenceInfo> Outbound => outbound;

    public ICollection<IReferenceInfo> OutboundC => outboundC;

    public IDictionary<IReferenceInfo, OrphanKind> Orphans => orphans;

    /// <summary>
    /// Returns the private copy itself, so callers can change its entries.
    /// </summary>
    public IDictionary<string, IReferenceInfo?> Inward
    {
      get
      {
        return inward;
      }
    }

    /// <summary>
    /// Scans the references from NodeReferences in their order and returns the first whose
    /// ReferenceInfoId id compares equal to discoveryId, or null when none matches.
    /// </summary>
    public IReferenceInfo? FindChild(ShortId discoveryId)
    {
      foreach (IReferenceInfo outbound in NodeReferences.Get(this))
      {
        ShortId id = ReferenceInfoId.Get(outbound);
        if (ShortIdCompareTo.Compare(ref id, discoveryId) == 0)
        {
          return outbound;
        }
      }
      return null;
    }

    /// <summary>
    /// Builds the layout on the first call only; the extra columns get random ids, so caching also
    /// keeps those ids stable for this instance's lifetime.
    /// </summary>
    public IDocumentNode BuildSnapshot()
    {
      IDocumentNode? documentNode = snapshot;
      if (documentNode == null)
      {
        documentNode = snapshot = CreateSnapshot(this);
      }
      return documentNode;
    }

    /// <summary>
    /// Same caching pattern as BuildSnapshot, using CreateContract.
    /// </summary>
    public IProgramDescriptor GetContract()
    {
      IProgramDescriptor? programDescriptor = contract;
      if (programDescriptor == null)
      {
        programDescriptor = contract = CreateContract(this);
      }
      return programDescriptor;
    }

    /// <summary>
    /// The inbound parameter hides the field of the same name; only the parameter is passed on and
    /// filled here.
    /// </summary>
    public void Assign(
      IDictionary<string, ICollection<IReferenceInfo>> inbound)
    {
      foreach (IFieldDescriptor field in DocumentNodeAttributes.Get(BuildSnapshot()))
      {
        if (FieldDescriptorReference.Get(field))
        {
          // A field that passes the FieldDescriptorReference test must have a FieldDescriptorAssociate value,
          // otherwise the walk stops with an IncidentException.
          if (FieldDescriptorAssociate.Get(field) == null)
          {
            throw new IncidentException(IdentityFactory.Lookup("FH6Q0G21"), Array.Empty<string>());
          }

          // When ReferenceInfoRemote holds for the linked value, it is indexed with a fixed string
          // array instead of a snapshot.
          if (ReferenceInfoRemote.Get(FieldDescriptorAssociate.Get(field)))
          {
            PrincipalCache.IndexManifest(inbound, FieldDescriptorAssociate.Get(field), new string[EmbeddedData.ReadInt32(32556)]);
          }
          else
          {
            // Unless ReferenceInfoCircular is set, the linked descriptor is assigned first, so its own
            // links are indexed before its snapshot is added here.
            if (!ReferenceInfoCircular.Get(FieldDescriptorAssociate.Get(field)))
            {
              ReferenceInfoHost.Get(FieldDescriptorAssociate.Get(field)).Assign(inbound);
            }

            // Calls BuildSnapshot on the linked descriptor, which builds and caches that layout if
            // it has not been built yet.
            PrincipalCache.IndexManifest(inbound, FieldDescriptorAssociate.Get(field), ReferenceInfoHost.Get(FieldDescriptorAssociate.Get(field)).BuildSnapshot());
          }
        }
      }
    }

    /// <summary>
    /// The result comes only from an embedded value and does not depend on this instance's state.
    /// </summary>
    public bool IsResolved()
    {
      return EmbeddedData.ReadInt32(32560) != 0;
    }

    /// <summary>
    /// Builds one ColumnDescriptor per link or per chosen reference, then one more per GraphNodeOrphans
    /// entry, and wraps them with names and ids of the node.
    /// </summary>
    private static IDocumentNode CreateSnapshot(
      IGraphNode node)
    {
      // Ids of references already given a column, shared across all links so a reference taken by
      // one link is skipped by later ones.
      Collection<ShortId> c = new Collection<ShortId>();
      // String.Remove cuts the GraphNodeFormal length plus an embedded offset of characters starting
      // that length plus another offset from the end; if the two offsets are not equal the cut
      // stops short of the end or runs past it, and running past it throws
      // ArgumentOutOfRangeException.
      string parentPath = GraphNodeNamespace.Get(node).Remove(GraphNodeNamespace.Get(node).Length - GraphNodeFormal.Get(node).Length - EmbeddedData.ReadInt32(32564), GraphNodeFormal.Get(node).Length + EmbeddedData.ReadInt32(32568));
      Collection<IFieldDescriptor> collection = new Collection<IFieldDescriptor>();
      // Starting position for the extra columns; it stays at this value only when there are no
      // links.
      int num = EmbeddedData.ReadInt32(32572);
      foreach (ITypeMetadata layoutAttribute in node.Links)
      {
        // Each link's reference list is rebuilt by SortProxies before TypeMetadataAssociates is read;
        // CreateContract does not make this call.
        SortProxies(node, layoutAttribute);
        if (TypeMetadataAssociates.Get(layoutAttribute) == null)
        {
          throw new IncidentException(IdentityFactory.Lookup("34GJML9C"), Array.Empty<string>());
        }

        // Identity links give one column and also put each of their references, with the link's
        // orphan kind, into GraphNodeOrphans.Get(node), so those references become extra columns after
        // the loop.
        if (TypeMetadataField.Get(layoutAttribute).IsRoot())
        {
          // The boolean argument is true when the mode test's result equals an embedded value, so
          // that value decides whether the test is used as is or inverted.
          collection.Add(new ColumnDescriptor(TypeMetadataField.Get(layoutAttribute).Identifier(), TypeMetadataOrdinal.Get(layoutAttribute), TypeMetadataField.Get(layoutAttribute).GetPrimitive(), ToCsharpTypeName(TypeMetadataField.Get(layoutAttribute).GetPrimitive()), TypeMetadataFormal.Get(layoutAttribute), ((byte)TypeMetadataField.Get(layoutAttribute).GetCardinality() == EmbeddedData.ReadInt32(32576) ? 1 : 0) == EmbeddedData.ReadInt32(32580), TypeMetadataField.Get(layoutAttribute).GetOptions(), layoutAttribute, TypeMetadataCollective.Get(layoutAttribute)));
          foreach (IReferenceInfo directedTransaction in TypeMetadataAssociates.Get(layoutAttribute))
          {
            GraphNodeOrphans.Get(node).Add(directedTransaction, TypeMetadataField.Get(layoutAttribute).GetOptions());
          }
        }
        else if ((byte)TypeMetadataCollective.Get(layoutAttribute) == EmbeddedData.ReadInt32(32584))
        {
          collection.Add(new ColumnDescriptor(TypeMetadataField.Get(layoutAttribute).Identifier(), TypeMetadataOrdinal.Get(layoutAttribute), TypeMetadataField.Get(layoutAttribute).GetPrimitive(), ToCsharpTypeName(TypeMetadataField.Get(layoutAttribute).GetPrimitive()), TypeMetadataFormal.Get(layoutAttribute), ((byte)TypeMetadataField.Get(layoutAttribute).GetCardinality() == EmbeddedData.ReadInt32(32588) ? 1 : 0) == EmbeddedData.ReadInt32(32592), TypeMetadataField.Get(layoutAttribute).GetOptions(), layoutAttribute, TypeMetadataCollective.Get(layoutAttribute)));
        }
        else
        {
          // The remaining links branch on how many references they hold: none gives a plain column
          // typed from the primitive, one embedded count gives a single reference column, any
          // other count gives one column per unseen reference.
          int count = TypeMetadataAssociates.Get(layoutAttribute).Count;
          if (count == 0)
          {
            collection.Add(new ColumnDescriptor(TypeMetadataField.Get(layoutAttribute).Identifier(), TypeMetadataOrdinal.Get(layoutAttribute), TypeMetadataField.Get(layoutAttribute).GetPrimitive(), ToCsharpTypeName(TypeMetadataField.Get(layoutAttribute).GetPrimitive()), TypeMetadataFormal.Get(layoutAttribute), ((byte)TypeMetadataField.Get(layoutAttribute).GetCardinality() == EmbeddedData.ReadInt32(32600) ? 1 : 0) == EmbeddedData.ReadInt32(32604), TypeMetadataField.Get(layoutAttribute).GetOptions(), layoutAttribute, TypeMetadataCollective.Get(layoutAttribute)));
          }
          else if (count == EmbeddedData.ReadInt32(32596))
          {
            // Only the reference at an embedded index is used; the others in the list are ignored.
            IReferenceInfo reference = TypeMetadataAssociates.Get(layoutAttribute)[EmbeddedData.ReadInt32(32608)];
            // This branch checks c but never adds to it, so it skips only references that an
            // earlier link's many-reference branch already took.
            if (!c.Contains(ReferenceInfoId.Get(reference)))
            {
              ShortId id = ReferenceInfoProgramId.Get(reference);
              // The type name is the reference's own ReferenceInfoDataType text when its
              // ReferenceInfoProgramId id matches the node's program identifier, otherwise the link's
              // TypeMetadataFormal text.
              string text = ShortIdCompareTo.Compare(ref id, GraphNodeElement.Get(node).GetProgram().GetId()) == 0 ? ReferenceInfoDataType.Get(reference) : TypeMetadataFormal.Get(layoutAttribute);
              // The display name is the link's TypeMetadataFormal text for a reference without an
              // alias; an aliased reference must have an ReferenceInfoFormal name or an
              // IncidentException is thrown.
              collection.Add(new ColumnDescriptor(TypeMetadataField.Get(layoutAttribute).Identifier(), TypeMetadataOrdinal.Get(layoutAttribute), (Primitive)EmbeddedData.ReadInt32(32612), text, !reference.Alias ? TypeMetadataFormal.Get(layoutAttribute) : ReferenceInfoFormal.Get(reference) ?? throw new IncidentException(IdentityFactory.Lookup("AUUS617R"), Array.Empty<string>()), ((byte)TypeMetadataField.Get(layoutAttribute).GetCardinality() == EmbeddedData.ReadInt32(32616) ? 1 : 0) == EmbeddedData.ReadInt32(32620), TypeMetadataField.Get(layoutAttribute).GetOptions(), reference, TypeMetadataCollective.Get(layoutAttribute)));
            }
          }
          else
          {
            // While flag is set, unseen references are moved to GraphNodeOrphans instead of becoming
            // columns; it starts from one embedded value and is reset from another after each
            // column.
            bool flag = EmbeddedData.ReadInt32(32624) != 0;
            foreach (IReferenceInfo reference in TypeMetadataAssociates.Get(layoutAttribute))
            {
              if (c.Contains(ReferenceInfoId.Get(reference)))
              {
                continue;
              }

              // With flag set after the first column, only the first unseen reference becomes a
              // column and every later unseen one becomes an extra column after the loop.
              if (flag)
              {
                GraphNodeOrphans.Get(node).Add(reference, TypeMetadataField.Get(layoutAttribute).GetOptions());
                continue;
              }

              // Recording the id before building the column makes any later link holding the same
              // reference skip it.
              c.Add(ReferenceInfoId.Get(reference));
              ShortId id = ReferenceInfoProgramId.Get(reference);
              string text2 = ShortIdCompareTo.Compare(ref id, GraphNodeElement.Get(node).GetProgram().GetId()) == 0 ? ReferenceInfoDataType.Get(reference) : TypeMetadataFormal.Get(layoutAttribute);
              collection.Add(new ColumnDescriptor(TypeMetadataField.Get(layoutAttribute).Identifier(), TypeMetadataOrdinal.Get(layoutAttribute), (Primitive)EmbeddedData.ReadInt32(32628), text2, !reference.Alias ? TypeMetadataFormal.Get(layoutAttribute) : ReferenceInfoFormal.Get(reference) ?? throw new IncidentException(IdentityFactory.Lookup("C34QAE52"), Array.Empty<string>()), ((byte)TypeMetadataField.Get(layoutAttribute).GetCardinality() == EmbeddedData.ReadInt32(32632) ? 1 : 0) == EmbeddedData.ReadInt32(32636), TypeMetadataField.Get(layoutAttribute).GetOptions(), reference, TypeMetadataCollective.Get(layoutAttribute)));
              flag = EmbeddedData.ReadInt32(32640) != 0;
            }
          }
        }
        // Overwritten per link, so after the loop num holds the position of the last link in
        // sorted order.
        num = TypeMetadataOrdinal.Get(layoutAttribute);
      }
      // Entries are read as key and orphan kind pairs, one extra column per reference.
      foreach (var (reference, orphanKind) in GraphNodeOrphans.Get(node))
      {
        if ((byte)ReferenceInfoCardinality.Get(reference) == EmbeddedData.ReadInt32(32644))
        {
          // The position is advanced inside the argument list, so each extra column takes the next
          // position after the previous one.
          collection.Add(new ColumnDescriptor(ShortId.CreateRandom(), num = num + EmbeddedData.ReadInt32(32648), (Primitive)EmbeddedData.ReadInt32(32652), ReferenceInfoDataType.Get(reference), ReferenceInfoDataType.Get(reference), EmbeddedData.ReadInt32(32656) != 0, orphanKind, reference, (Collective)EmbeddedData.ReadInt32(32660)));
          continue;
        }

        // The increment in the second argument is evaluated before the name argument, so a column
        // placed at 12 with no ReferenceInfoFormal name gets REQUIRES_FIELD_NAME_12; the Collective
        // value uses one embedded value only for references with no alias, no ReferenceInfoSelf
        // and a ReferenceInfoCardinality value outside two embedded values.
        collection.Add(new ColumnDescriptor(ShortId.CreateRandom(), num = num + EmbeddedData.ReadInt32(32664), (Primitive)EmbeddedData.ReadInt32(32668), ReferenceInfoDataType.Get(reference), !string.IsNullOrWhiteSpace(ReferenceInfoFormal.Get(reference)) ? ReferenceInfoFormal.Get(reference)! : string.Concat("REQUIRES_FIELD_NAME_", num.ToString()), EmbeddedData.ReadInt32(32672) != 0, orphanKind, reference, (Collective)((!reference.Alias && !ReferenceInfoSelf.Get(reference) && (byte)ReferenceInfoCardinality.Get(reference) != EmbeddedData.ReadInt32(32676) && (byte)ReferenceInfoCardinality.Get(reference) != EmbeddedData.ReadInt32(32680)) ? EmbeddedData.ReadInt32(32684) : EmbeddedData.ReadInt32(32688))));
      }
      // The snapshot gets the parent path, the GraphNodeFormal name, both formatted ids, an embedded
      // flag, GraphNodePartial and the columns in the order added.
      return new ProgramMetadata(parentPath, GraphNodeFormal.Get(node), IdFormatter.Format(NodeIdentity.Get(node)), IdFormatter.Format(GraphNodeTransactionId.Get(node)), EmbeddedData.ReadInt32(32692) != 0, GraphNodePartial.Get(node), collection);
    }

    /// <summary>
    /// Collects, for one link, every reference of the node that has an attribute pair with the same
    /// identifier, putting those without an alias first and aliased ones after, each group in its
    /// original order.
    /// </summary>
    private static void SortProxies(
      IGraphNode node,
      ITypeMetadata attribute)
    {
      Collection<IReferenceInfo> collection = new Collection<IReferenceInfo>();
      Collection<IReferenceInfo> collection2 = new Collection<IReferenceInfo>();
      // A reference is added once for each of its matching pairs, so two matching pairs put it in
      // the list twice.
      foreach (IReferenceInfo reference in NodeReferences.Get(node))
      {
        foreach (IPeerPair pair in reference.Attributes)
        {
          ShortId id = TypeMetadataField.Get(PeerPairDonor.Get(pair)).Identifier();
          if (ShortIdCompareTo.Compare(ref id, TypeMetadataField.Get(attribute).Identifier()) == 0)
          {
            if (reference.Alias)
            {
              collection2.Add(reference);
            }
            else
            {
              collection.Add(reference);
            }
          }
        }
      }
      // Appending the aliased group after the loop is what puts unaliased references ahead of
      // aliased ones.
      foreach (IReferenceInfo item in collection2)
      {
        collection.Add(item);
      }
      // A fresh list is stored on every call, replacing whatever an earlier build stored.
      TypeMetadataAssociatesSetter.Set(attribute, collection);
    }

    /// <summary>
    /// Maps a primitive to a C# type keyword by its byte value minus an embedded base; a difference
    /// of 8 gives int and 17 gives string.
    /// </summary>
    private static string ToCsharpTypeName(Primitive primitive)
    {
      switch ((byte)primitive - EmbeddedData.ReadInt32(32696))
      {
        case 2:
        {
          return "bool";
        }
        case 3:
        {
          return "char";
        }
        case 4:
        {
          return "sbyte";
        }
        case 5:
        {
          return "byte";
        }
        case 6:
        {
          return "short";
        }
        case 7:
        {
          return "ushort";
        }
        case 8:
        {
          return "int";
        }
        case 9:
        {
          return "uint";
        }
        case 10:
        {
          return "long";
        }
        case 11:
        {
          return "ulong";
        }
        case 12:
        {
          return "float";
        }
        case 13:
        {
          return "double";
        }
        case 14:
        {
          return "decimal";
        }
        case 17:
        {
          return "string";
        }
        case 15:
        {
          return "DateTime";
        }
        case 0:
        {
          return "object";
        }
        case 19:
        {
          return "Guid";
        }
        case 20:
        {
          return "byte[]";
        }
        case 28:
        {
          return "Lid8";
        }
        // Differences with no case, such as 1 or 16, throw with the primitive in the message.
        default:
        {
          throw new Exception($"Csharp70.DataType Primitive {primitive} not supported");
        }
      }
    }

    /// <summary>
    /// Mirrors CreateSnapshot but builds FieldDescriptor entries carrying a hashed link identifier,
    /// its formatted text, a combined hash of the linked descriptor's ids and the literal IDENTITY.
    /// </summary>
    private static IProgramDescriptor CreateContract(
      IGraphNode node)
    {
      Collection<ShortId> c = new Collection<ShortId>();
      // Same path trimming as in CreateSnapshot, with the same need for the two offsets to match
      // for the cut to end exactly at the string's end.
      string parentPath = GraphNodeNamespace.Get(node).Remove(GraphNodeNamespace.Get(node).Length - GraphNodeFormal.Get(node).Length - EmbeddedData.ReadInt32(32708), GraphNodeFormal.Get(node).Length + EmbeddedData.ReadInt32(32712));
      Collection<IFieldDescriptor4> collection = new Collection<IFieldDescriptor4>();
      int num = EmbeddedData.ReadInt32(32716);
      foreach (ITypeMetadata layoutAttribute in node.Links)
      {
        // A link whose TypeMetadataAssociates value is null stops the build, just as in CreateSnapshot.
        if (TypeMetadataAssociates.Get(layoutAttribute) == null)
        {
          throw new IncidentException(IdentityFactory.Lookup("IH5ZU9E0"), Array.Empty<string>());
        }

        if (TypeMetadataField.Get(layoutAttribute).IsRoot())
        {
          // The id's number is turned into bytes with BitConverter, which uses the platform's byte
          // order, and those bytes are hashed.
          collection.Add(new FieldDescriptor(ByteHelper.Hash(BitConverter.GetBytes(IdentityConverter.ToNumber(TypeMetadataField.Get(layoutAttribute).Identifier()))), IdFormatter.Format(TypeMetadataField.Get(layoutAttribute).Identifier()), TypeMetadataOrdinal.Get(layoutAttribute), TypeMetadataField.Get(layoutAttribute).GetPrimitive(), TypeMetadataFormal.Get(layoutAttribute), TypeMetadataCollective.Get(layoutAttribute), EmbeddedData.ReadInt32(32720) != 0, TypeMetadataField.Get(layoutAttribute).GetOptions(), EmbeddedData.ReadInt32(32724), TypeMetadataField.Get(layoutAttribute).GetCardinality(), null, EmbeddedData.ReadInt32(32728), "IDENTITY"));
        }
        else if ((byte)TypeMetadataCollective.Get(layoutAttribute) == EmbeddedData.ReadInt32(32732))
        {
          collection.Add(new FieldDescriptor(ByteHelper.Hash(BitConverter.GetBytes(IdentityConverter.ToNumber(TypeMetadataField.Get(layoutAttribute).Identifier()))), IdFormatter.Format(TypeMetadataField.Get(layoutAttribute).Identifier()), TypeMetadataOrdinal.Get(layoutAttribute), TypeMetadataField.Get(layoutAttribute).GetPrimitive(), TypeMetadataFormal.Get(layoutAttribute), TypeMetadataCollective.Get(layoutAttribute), (byte)TypeMetadataField.Get(layoutAttribute).GetCardinality() == EmbeddedData.ReadInt32(32736), TypeMetadataField.Get(layoutAttribute).GetOptions(), EmbeddedData.ReadInt32(32740), TypeMetadataField.Get(layoutAttribute).GetCardinality(), null, EmbeddedData.ReadInt32(32744), "IDENTITY"));
        }
        else
        {
          // Uses the same three-way split on reference count as CreateSnapshot.
          int count = TypeMetadataAssociates.Get(layoutAttribute).Count;
          if (count == 0)
          {
            collection.Add(new FieldDescriptor(ByteHelper.Hash(BitConverter.GetBytes(IdentityConverter.ToNumber(TypeMetadataField.Get(layoutAttribute).Identifier()))), IdFormatter.Format(TypeMetadataField.Get(layoutAttribute).Identifier()), TypeMetadataOrdinal.Get(layoutAttribute), TypeMetadataField.Get(layoutAttribute).GetPrimitive(), TypeMetadataFormal.Get(layoutAttribute), TypeMetadataCollective.Get(layoutAttribute), (byte)TypeMetadataField.Get(layoutAttribute).GetCardinality() == EmbeddedData.ReadInt32(32752), TypeMetadataField.Get(layoutAttribute).GetOptions(), EmbeddedData.ReadInt32(32756), TypeMetadataField.Get(layoutAttribute).GetCardinality(), null, EmbeddedData.ReadInt32(32760), "IDENTITY"));
          }
          else if (count == EmbeddedData.ReadInt32(32748))
          {
            IReferenceInfo reference = TypeMetadataAssociates.Get(layoutAttribute)[EmbeddedData.ReadInt32(32764)];
            if (!c.Contains(ReferenceInfoId.Get(reference)))
            {
              // The hash combines three numbers taken from the linked descriptor: its program
              // identifier, its node id and its GraphNodeTransactionId value.
              int hashCode = ByteHelper.Combine(IdentityConverter.ToNumber(GraphNodeElement.Get(ReferenceInfoHost.Get(reference)).GetProgram().GetId()), IdentityConverter.ToNumber(NodeIdentity.Get(ReferenceInfoHost.Get(reference))), IdentityConverter.ToNumber(GraphNodeTransactionId.Get(ReferenceInfoHost.Get(reference))));
              // One embedded hash value is replaced by another before it is stored; the
              // many-reference branch below does no such replacement.
              if (hashCode == EmbeddedData.ReadInt32(32768))
              {
                hashCode = EmbeddedData.ReadInt32(32772);
              }

              // The ordered flag is an embedded value for ordered references and the mode test for
              // the rest; the ReferenceInfoCardinality value and ReferenceInfoFormal name of the reference are
              // carried along.
              collection.Add(new FieldDescriptor(ByteHelper.Hash(BitConverter.GetBytes(IdentityConverter.ToNumber(TypeMetadataField.Get(layoutAttribute).Identifier()))), IdFormatter.Format(TypeMetadataField.Get(layoutAttribute).Identifier()), TypeMetadataOrdinal.Get(layoutAttribute), TypeMetadataField.Get(layoutAttribute).GetPrimitive(), !reference.Alias ? TypeMetadataFormal.Get(layoutAttribute) : ReferenceInfoFormal.Get(reference) ?? throw new IncidentException(IdentityFactory.Lookup("AUUS617R"), Array.Empty<string>()), TypeMetadataCollective.Get(layoutAttribute), (reference.IsOrdered ? EmbeddedData.ReadInt32(32780) : ((byte)TypeMetadataField.Get(layoutAttribute).GetCardinality() == EmbeddedData.ReadInt32(32776) ? 1 : 0)) != 0, TypeMetadataField.Get(layoutAttribute).GetOptions(), hashCode, ReferenceInfoCardinality.Get(reference), ReferenceInfoFormal.Get(reference), EmbeddedData.ReadInt32(32784), "IDENTITY"));
            }
          }
          else
          {
            // Unlike CreateSnapshot, references skipped here are not moved to GraphNodeOrphans; they are
            // dropped from the contract.
            bool flag = EmbeddedData.ReadInt32(32788) != 0;
            foreach (IReferenceInfo reference in TypeMetadataAssociates.Get(layoutAttribute))
            {
              // Both checks must pass, so once flag is set no further reference of this link gets
              // a field.
              if (!c.Contains(ReferenceInfoId.Get(reference)) && !flag)
              {
                c.Add(ReferenceInfoId.Get(reference));
                collection.Add(new FieldDescriptor(ByteHelper.Hash(BitConverter.GetBytes(IdentityConverter.ToNumber(TypeMetadataField.Get(layoutAttribute).Identifier()))), IdFormatter.Format(TypeMetadataField.Get(layoutAttribute).Identifier()), TypeMetadataOrdinal.Get(layoutAttribute), TypeMetadataField.Get(layoutAttribute).GetPrimitive(), !reference.Alias ? TypeMetadataFormal.Get(layoutAttribute) : ReferenceInfoFormal.Get(reference) ?? throw new IncidentException(IdentityFactory.Lookup("AUUS617R"), Array.Empty<string>()), TypeMetadataCollective.Get(layoutAttribute), (reference.IsOrdered ? EmbeddedData.ReadInt32(32796) : ((byte)TypeMetadataField.Get(layoutAttribute).GetCardinality() == EmbeddedData.ReadInt32(32792) ? 1 : 0)) != 0, TypeMetadataField.Get(layoutAttribute).GetOptions(), ByteHelper.Combine(IdentityConverter.ToNumber(GraphNodeElement.Get(ReferenceInfoHost.Get(reference)).GetProgram().GetId()), IdentityConverter.ToNumber(NodeIdentity.Get(ReferenceInfoHost.Get(reference))), IdentityConverter.ToNumber(GraphNodeTransactionId.Get(ReferenceInfoHost.Get(reference)))), ReferenceInfoCardinality.Get(reference), ReferenceInfoFormal.Get(reference), EmbeddedData.ReadInt32(32800), "IDENTITY"));
                flag = EmbeddedData.ReadInt32(32804) != 0;
              }
            }
          }
        }
        // Keeps the last link's position so the extra fields continue after it.
        num = TypeMetadataOrdinal.Get(layoutAttribute);
      }
      // Reads whatever GraphNodeOrphans.Get(node) holds when the contract is built.
      foreach (var (reference, orphanKind) in GraphNodeOrphans.Get(node))
      {
        if ((byte)ReferenceInfoCardinality.Get(reference) == EmbeddedData.ReadInt32(32808))
        {
          // One field per attribute pair of the reference rather than one per reference, each
          // advancing num by the embedded step.
          foreach (IPeerPair interfaceTransactions in reference.Attributes)
          {
            collection.Add(new FieldDescriptor(ByteHelper.Hash(BitConverter.GetBytes(IdentityConverter.ToNumber(TypeMetadataField.Get(PeerPairHost.Get(interfaceTransactions)).Identifier()))), IdFormatter.Format(TypeMetadataField.Get(PeerPairHost.Get(interfaceTransactions)).Identifier()), num = num + EmbeddedData.ReadInt32(32812), (Primitive)EmbeddedData.ReadInt32(32816), ReferenceInfoDataType.Get(reference), (Collective)EmbeddedData.ReadInt32(32820), (reference.IsOrdered ? 1 : 0) == EmbeddedData.ReadInt32(32824), orphanKind, ByteHelper.Combine(IdentityConverter.ToNumber(GraphNodeElement.Get(ReferenceInfoHost.Get(reference)).GetProgram().GetId()), IdentityConverter.ToNumber(NodeIdentity.Get(ReferenceInfoHost.Get(reference))), IdentityConverter.ToNumber(GraphNodeTransactionId.Get(ReferenceInfoHost.Get(reference)))), ReferenceInfoCardinality.Get(reference), ReferenceInfoFormal.Get(reference), EmbeddedData.ReadInt32(32828), "IDENTITY"));
          }
        }
        else
        {
          foreach (IPeerPair interfaceTransactions2 in reference.Attributes)
          {
            // When the reference has no usable ReferenceInfoFormal name, the placeholder uses num
            // after this field's own increment, as in CreateSnapshot.
            collection.Add(new FieldDescriptor(ByteHelper.Hash(BitConverter.GetBytes(IdentityConverter.ToNumber(TypeMetadataField.Get(PeerPairHost.Get(interfaceTransactions2)).Identifier()))), IdFormatter.Format(TypeMetadataField.Get(PeerPairHost.Get(interfaceTransactions2)).Identifier()), num = num + EmbeddedData.ReadInt32(32832), (Primitive)EmbeddedData.ReadInt32(32836), string.IsNullOrWhiteSpace(ReferenceInfoFormal.Get(reference)) ? string.Concat("REQUIRES_FIELD_NAME_", num.ToString()) : ReferenceInfoFormal.Get(reference)!, (Collective)EmbeddedData.ReadInt32(32840), (reference.IsOrdered ? 1 : 0) == EmbeddedData.ReadInt32(32844), orphanKind, ByteHelper.Combine(IdentityConverter.ToNumber(GraphNodeElement.Get(ReferenceInfoHost.Get(reference)).GetProgram().GetId()), IdentityConverter.ToNumber(NodeIdentity.Get(ReferenceInfoHost.Get(reference))), IdentityConverter.ToNumber(GraphNodeTransactionId.Get(ReferenceInfoHost.Get(reference)))), ReferenceInfoCardinality.Get(reference), ReferenceInfoFormal.Get(reference), EmbeddedData.ReadInt32(32848), "IDENTITY"));
          }
        }
      }
      // The contract's own hash combines the node's program identifier, node id and
      // GraphNodeTransactionId value, the same three parts used for each reference field.
      return new ContractDescriptor(IdFormatter.Format(GraphNodeElement.Get(node).GetProgram().GetId()), IdFormatter.Format(NodeIdentity.Get(node)), IdFormatter.Format(GraphNodeTransactionId.Get(node)), ByteHelper.Combine(IdentityConverter.ToNumber(GraphNodeElement.Get(node).GetProgram().GetId()), IdentityConverter.ToNumber(NodeIdentity.Get(node)), IdentityConverter.ToNumber(GraphNodeTransactionId.Get(node))), GraphNodeFormal.Get(node), parentPath, EmbeddedData.ReadInt32(32852) != 0, collection, EmbeddedData.ReadInt32(32856), "IDENTITY");
    }
  }
}
