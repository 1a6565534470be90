/*
 * Describes record sources (Feed), their fields (Feature), record associations and a key comparer.
 * A Feed keeps its Feature children in a list sorted by the types' comparison. Attach inserts each
 * child at its binary-search position, and ItemAt finds a field by searching for a throwaway
 * Feature that holds only an ordinal. Binding a Feed stores a record cursor, or EmptyMarker.Value
 * when none is given, then binds every extractor that ExtractorNodeExtractors returns for it. Most Feature
 * constructors register the feature's cursor with a holder keyed on its feed, and every Owner
 * assignment records the owner in a shared registry.
 */
#nullable enable
namespace Ledger
{

  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;

  using BelteRia.Identity;
  using BelteRia.Reference;


  /// <summary>
  /// Read-only apart from Owner; the two CompareTo methods set the order that Feed's binary
  /// searches depend on.
  /// </summary>
  internal sealed class Feature : IFieldDescriptor2, System.IComparable, System.IComparable<IFieldDescriptor2> {
    
    private readonly IExtractorNode feed;
    private readonly IContractNode field;
    private readonly int ordinal;
    private readonly BelteRia.Reference.Primitive primitive;
    private readonly string name;
    private readonly bool reference;
    private readonly bool collection;
    private readonly bool required;
    private readonly ICursor method;
    /// <summary>
    /// Left null by the ordinal-only and seven-argument constructors, since neither goes through
    /// the Owner setter.
    /// </summary>
    private IFieldDescriptor3 owner;
    
    /// <summary>
    /// Builds a search key for Feed.ItemAt: only the ordinal is set, every other field keeps its
    /// default, and nothing is registered.
    /// </summary>
    public Feature(int ordinal) {
      this.ordinal = ordinal;
    }

    public Feature(IExtractorNode feed, int ordinal, BelteRia.Reference.Primitive primitive, ICursor method) {
      this.feed = feed;
      this.ordinal = ordinal;
      this.primitive = primitive;
      // Name comes from PrimitiveMessage and the three flags from EmbeddedData, not from
      // arguments; each flag is true when its stored value is nonzero.
      this.name = PrimitiveMessage.Value;
      this.reference = EmbeddedData.ReadInt32(9220) != 0;
      this.collection = EmbeddedData.ReadInt32(9224) != 0;
      this.required = EmbeddedData.ReadInt32(9228) != 0;
      this.method = method;
      // Assigning through the property rather than the field also records NoOwner.Value in the
      // ExtractorNodeOutwards registry.
      this.Owner = NoOwner.Value;
      // Adds this feature's cursor to the collection ExtractorNodeExtractors keeps for the feed; two
      // features built on one feed add two entries.
      ExtractorNodeExtractors.Get(feed).Add(Cursors.From(method));
    }

    public Feature(IExtractorNode feed, IContractNode field, int ordinal, BelteRia.Reference.Primitive primitive, string name, bool reference, bool collection, bool required, ICursor method) {
      this.feed = feed;
      this.field = field;
      this.ordinal = ordinal;
      this.primitive = primitive;
      this.name = name;
      this.reference = reference;
      this.collection = collection;
      this.required = required;
      this.method = method;
      this.Owner = NoOwner.Value;
      ExtractorNodeExtractors.Get(feed).Add(Cursors.From(method));
    }

    /// <summary>
    /// Sets field to NoField.Value and method to NoCursor.Value, leaves Owner null and registers
    /// nothing with ExtractorNodeExtractors.
    /// </summary>
    public Feature(IExtractorNode feed, int ordinal, BelteRia.Reference.Primitive primitive, string name, bool reference, bool collection, bool required) {
      this.feed = feed;
      this.field = NoField.Value;
      this.ordinal = ordinal;
      this.primitive = primitive;
      this.name = name;
      this.reference = reference;
      this.collection = collection;
      this.required = required;
      this.method = NoCursor.Value;
    }
    
    public IExtractorNode Feed {
      get {
        return this.feed;
      }
    }

    public IContractNode Field {
      get {
        return this.field;
      }
    }

    public int Ordinal {
      get {
        return this.ordinal;
      }
    }

    public BelteRia.Reference.Primitive Primitive {
      get {
        return this.primitive;
      }
    }

    public string Name {
      get {
        return this.name;
      }
    }
    
    public bool Reference {
      get {
        return this.reference;
      }
    }

    public bool Collection {
      get {
        return this.collection;
      }
    }

    public bool Required {
      get {
        return this.required;
      }
    }
    
    public ICursor Method {
      get {
        return this.method;
      }
    }

    public IFieldDescriptor3 Owner {
      get {
        return this.owner;
      }

      set {
        this.owner = value;

        // Every assignment appends, so setting Owner twice leaves both values in the registry,
        // even when they are the same.
        ExtractorNodeOutwards.Get(FieldDescriptor2Feed.Invoke(this)).Add(this.owner);
      }
    }

///
/// IComparable implementation
/// 

    public int CompareTo(object? value) {
      if(value == null) {
        // A null argument yields a fixed value read from EmbeddedData rather than a computed
        // comparison.
        return EmbeddedData.ReadInt32(9212);
      }

      // Objects that DescriptorCasts cannot convert raise ArgumentException; the actual comparison
      // is done by FeatureCompareTo.Invoke.
      var other = DescriptorCasts.TryCast(value);
      if(other == null) {
        throw new System.ArgumentException("Argument must implement IFeature");
      }

      return FeatureCompareTo.Invoke(this, other);
    }

    public int CompareTo(IFieldDescriptor2? other) {
      if(other != null) {
        // Order rests only on the int that FeatureOrdinal gives for this versus the one
        // FieldDescriptor2Ordinal gives for other.
        int ownOrdinal = FeatureOrdinal.Invoke(this);
        return ownOrdinal.CompareTo(FieldDescriptor2Ordinal.Get(other));
      }

      return EmbeddedData.ReadInt32(9216);
    }
  }


  /// <summary>
  /// Record source holding its field descriptors, association links, extractors and the cursor set
  /// by Bind.
  /// </summary>
  internal sealed class Feed : IExtractorNode, CursorBase {
   
    /// <summary>
    /// Null until Bind runs; afterwards either EmptyMarker.Value or a RecordCursors wrapper.
    /// </summary>
    private IOperationBatch? cursor;
    
    private readonly string namespaceName;
    private readonly string formal;
    private readonly int ordinal;
    private readonly string programId;

    private IContractNode? primary;
    
    private readonly IElement element;
    private readonly IQueryPlanner appliance;
    private PriorityLevel proximity;

    private string? nibbleUri;

    /// <summary>
    /// Only Attach adds to it, keeping it sorted; ItemAt's binary search depends on this order.
    /// </summary>
    private readonly List<IFieldDescriptor2> children = new List<IFieldDescriptor2>();
    private readonly ICollection<InwardLink> inwards = new Collection<InwardLink>();
    private readonly ICollection<IFieldDescriptor3> outwards = new Collection<IFieldDescriptor3>();

    private readonly ICollection<CursorBase> extractors = new Collection<CursorBase>();

    public Feed(string programId, string namespaceName, string formal, int ordinal, IQueryPlanner appliance, IElement element) {
      this.programId = programId;
      this.namespaceName = namespaceName;
      this.formal = formal;
      this.ordinal = ordinal;
      this.appliance = appliance;
      this.element = element;
    }
    
    public string Namespace {
      get {
        return this.namespaceName;
      }
    }

    public string Formal {
      get {
        return this.formal;
      }
    }

    public int Ordinal {
      get {
        return this.ordinal;
      }
    }

    public string ProgramId {
      get {
        return this.programId;
      }
    }

    public IEnumerable<IFieldDescriptor2> Children {
      get {
        return this.children;
      }
    }
    
    public IContractNode? Primary {
      get {
        return this.primary;
      }
      set {
        this.primary = value;
      }
    }
    
    public IElement Element {
      get {
        return this.element;
      }
    }

    public IQueryPlanner Appliance {
      get {
        return this.appliance;
      }
    }
    
    /// <summary>
    /// Returns the live collection, so callers add and remove links directly.
    /// </summary>
    public ICollection<InwardLink> Inwards {
      get {
        return this.inwards;
      }
    }

    public ICollection<IFieldDescriptor3> Outwards {
      get {
        return this.outwards;
      }
    }

    /// <summary>
    /// Bind does not walk this collection; it asks ExtractorNodeExtractors.Invoke for the extractors to
    /// bind.
    /// </summary>
    public ICollection<CursorBase> Extractors {
      get {
        return this.extractors;
      }
    }

    public PriorityLevel Proximity {
      get {
        return this.proximity;
      }
      set {
        this.proximity = value;
      }
    }
    
    public void Bind<T>(T cursor = default) {
      // For a value type T the argument is never null, so it is always checked and wrapped.
      if(cursor != null) {
        if(Casts.TryCast((object)cursor) == null) {
          // Thrown before anything is stored, so the previous cursor stays in place.
          throw new System.ApplicationException("Feed.Cursor(...) expects IRecord cursor");
        }
      }

      this.cursor = (cursor == null) ? EmptyMarker.Value : RecordCursors.From((object)cursor);
      
      // The cursor is stored first, so if one extractor throws, this feed stays bound while later
      // extractors keep their old cursor.
      foreach(var extractor in ExtractorNodeExtractors.Invoke(this)) {
        extractor.Bind<T>(cursor);
      }
    }

    public T GetCursor<T>() {
      // Unchecked cast: a T that does not match the stored type throws InvalidCastException, and
      // before any Bind a reference T gets null.
      return (T) (object) this.cursor;
    }

    public bool IsRoot() {
      // The FeedProximity value is truncated to its low byte before it is compared with the
      // EmbeddedData value.
      return (byte)FeedProximity.Invoke(this) == EmbeddedData.ReadInt32(9232);
    }

    public string? NibbleUri {
      get {
        return this.nibbleUri;
      }
      set {
        this.nibbleUri = value;
      }
    }

    public void Attach(IFieldDescriptor2 feature) {
      // List.BinarySearch returns the complement of the insertion point when no equal element
      // exists; ~index turns it back into that position so children stay sorted.
      int index = this.children.BinarySearch(feature);

      if(index < EmbeddedData.ReadInt32(9236)) {
        this.children.Insert(~index, feature);
      }
    }
    
    public IFieldDescriptor2 ItemAt(int ordinal) {
      // The key carries only the ordinal, so a match depends on the CompareTo methods looking at
      // that value alone.
      Feature key = new Feature(ordinal);

      int index = this.children.BinarySearch(key);
      if(index >= EmbeddedData.ReadInt32(9240)) {
        return this.children[index];
      }

      // Reached when the search finds no element that compares equal to the key.
      throw new System.Exception($"Feature ordinal {ordinal} not found");
    }
    
  }

  internal sealed class Association : IAccessRecord {
    private readonly Union union;
    
    private ShortId classId;
    private string field;
    private readonly Equate equate;
    private readonly ICursor method;

    public Association(Union union, ShortId classId, string field, Equate equate, ICursor method) {
      this.union = union;
      // classId and field are set through AssociationClassIdSetter and AssociationFieldSetter rather than
      // directly; both stay settable later through ClassId and Field.
      AssociationClassIdSetter.Invoke(this, classId);
      AssociationFieldSetter.Invoke(this, field);
      this.equate = equate;
      this.method = method;
    }
    
    public Union Union {
      get {
        return this.union;
      }
    }
    
    public ShortId ClassId {
      get {
        return this.classId;
      }
      set {
        this.classId = value;
      }
    }

    public string Field {
      get {
        return this.field;
      }
      set {
        this.field = value;
      }
    }
    
    public Equate Equate {
      get {
        return this.equate;
      }
    }

    public ICursor Method {
      get {
        return this.method;
      }
    }

  }

  public sealed class FeatureComparer : IComparer<IKeyHolder> {
    public FeatureComparer() {
    }

    /// <summary>
    /// Orders key holders by the int KeyHolderHash gives for each. The reference check runs
    /// first, so two nulls or the same instance return the first EmbeddedData value. A null x and a
    /// null y each return their own fixed value.
    /// </summary>
    public int Compare(IKeyHolder? x, IKeyHolder? y) {
      if((object?)x == (object?)y) {
        return EmbeddedData.ReadInt32(9252);
      }

      if(x == null) {
        return EmbeddedData.ReadInt32(9256);
      }

      if(y != null) {
        int key = KeyHolderHash.Get(x);
        return key.CompareTo(KeyHolderHash.Get(y));
      }

      return EmbeddedData.ReadInt32(9260);
    }
  }
}
