/*
 * Describes a link between two entity types and defines the order in which such links sort. A
 * definition names either a donor type or a forward name. The two constructors differ only in
 * which of these they set, and the other stays null. All state is fixed at construction, including
 * a private copy of the attribute pairs. Comparison either uses keys derived for both sides or,
 * for self-links, compares forward names ordinally.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

/// <summary>
///     Represents an association between two entity data types.
/// </summary>
public sealed class AssociateDefinition : IReferenceInfo, IComparable, IComparable<IReferenceInfo>
{
    private readonly IGraphNode host;
    private readonly IGraphNode? donor;
    private readonly string? forward;

    /// <summary>
    /// Holds a copy taken in the constructor, so the caller's sequence can change afterwards
    /// without affecting this definition.
    /// </summary>
    private readonly Collection<IPeerPair> attributes;
    private readonly ShortId id;
    private readonly ShortId programId;

    private readonly Cardinality cardinality;
    private readonly AggLock aggLock;

    private readonly bool alias;

    private readonly bool circular;

    private readonly bool self;

    private readonly bool remote;

    private readonly ShortId inverse;
    private readonly string? namespaceName;
    private readonly string? formal;
    private readonly string dataType;

    /// <summary>
    ///     Constructs a new <see cref="AssociateDefinition" />.
    /// </summary>
    public AssociateDefinition(
        IGraphNode host,
        IGraphNode donor,
        ShortId id,
        ShortId programId,
        Cardinality cardinality,
        AggLock aggLock,
        bool alias,
        bool circular,
        bool self,
        bool remote,
        ShortId inverse,
        string? @namespace,
        string? formal,
        string dataType,
        IEnumerable<IPeerPair> attributes)
    {
        this.id = id;
        this.host = host;
        // This overload leaves forward null, so Forward is null for definitions built from a
        // donor.
        this.donor = donor;
        this.programId = programId;
        this.cardinality = cardinality;
        this.aggLock = aggLock;
        this.alias = alias;
        this.circular = circular;
        this.self = self;
        this.remote = remote;
        this.inverse = inverse;
        namespaceName = @namespace;
        this.formal = formal;
        this.dataType = dataType;
        // ToList enumerates the source once, right here. A null sequence throws
        // ArgumentNullException before the object exists.
        this.attributes = new Collection<IPeerPair>(attributes.ToList());
    }

    /// <summary>
    ///     Constructs a new <see cref="AssociateDefinition" />.
    /// </summary>
    public AssociateDefinition(
        IGraphNode host,
        string forward,
        ShortId id,
        ShortId programId,
        Cardinality cardinality,
        AggLock aggLock,
        bool alias,
        bool circular,
        bool self,
        bool remote,
        ShortId inverse,
        string? @namespace,
        string? formal,
        string dataType,
        IEnumerable<IPeerPair> attributes)
    {
        this.id = id;
        this.host = host;
        // Here donor stays null, so Donor is null whenever the definition was built from a forward
        // name.
        this.forward = forward;
        this.programId = programId;
        this.cardinality = cardinality;
        this.aggLock = aggLock;
        this.alias = alias;
        this.circular = circular;
        this.self = self;
        this.remote = remote;
        this.inverse = inverse;
        namespaceName = @namespace;
        this.formal = formal;
        this.dataType = dataType;
        this.attributes = new Collection<IPeerPair>(attributes.ToList());
    }

    /// <summary>
    ///     Gets the unique identifier.
    /// </summary>
    public ShortId Id => id;

    /// <summary>
    ///     Gets the host entity datatype.
    /// </summary>
    public IGraphNode Host
    {
        get => host;
    }

    /// <summary>
    ///     Gets the donor entity datatype.
    /// </summary>
    public IGraphNode? Donor => donor;

    /// <summary>
    ///     Gets the forward name.
    /// </summary>
    public string? Forward => forward;

    /// <summary>
    ///     Gets the program identity.
    /// </summary>
    public ShortId ProgramId => programId;

    /// <summary>
    ///     Gets the cardinality.
    /// </summary>
    public Cardinality Cardinality => cardinality;

    /// <summary>
    ///     Gets the agg lock.
    /// </summary>
    public AggLock AggLock => aggLock;

    /// <summary>
    ///     Gets a value that indicates if the association is by alias.
    /// </summary>
    public bool Alias => alias;

    /// <summary>
    ///     Gets a value that indicates if the association is circular.
    /// </summary>
    public bool Circular => circular;

    /// <summary>
    ///     Gets a value that indicates if the association is Self.
    /// </summary>
    public bool Self => self;

    /// <summary>
    ///     Gets  a value which determined if the association is remote.
    /// </summary>
    public bool Remote => remote;

    /// <summary>
    ///     Gets the inverse (or NoId if cardinality is NM).
    /// </summary>
    public ShortId Inverse => inverse;

    /// <summary>
    /// Gets the namespace.
    /// </summary>
    public string? Namespace => namespaceName;

    /// <summary>
    ///     Gets the formal.
    /// </summary>
    public string? Formal => formal;

    /// <summary>
    ///     Gets the datatype (used in System xml constructions, particularly in the
    ///     CSDL services).
    /// </summary>
    public string DataType
    {
        get => dataType;
    }

    /// <summary>
    ///     Gets role (containment) associated with the parent association.
    /// </summary>
    public IEnumerable<IPeerPair> Attributes
    {
        // Returns the internal collection typed as a sequence. IsOrdered is true exactly when it
        // holds at least one pair.
        get => attributes;
    }

    /// <summary>
    ///     Gets  a value that indicates if there are any roles.
    /// </summary>
    public bool IsOrdered => attributes.Count > 0;

    /// <summary>
    ///     Gets a value that indicates if the association is made of more than one role.
    /// </summary>
    public bool IsCompound => attributes.Count > 1;

    /// <summary>
    ///     Compares this <see cref="AssociateDefinition" /> to another Association.
    /// </summary>
    public int CompareTo(object? value)
    {
        // A null argument sorts before this instance: returning 1 places this one after it.
        if (value == null)
            return 1;

        // Any object that is not an IReferenceInfo is rejected with an exception rather than
        // ordered.
        if (value is not IReferenceInfo other)
            throw new ArgumentException("Argument must implement IAssociate");

        return CompareTo(other);
    }

    /// <summary>
    ///     Comapares this <see cref="IReferenceInfo" /> to another association
    /// </summary>
    public int CompareTo(IReferenceInfo? other)
    {
        if (other != null)
        {
            // The branch depends only on this instance's Self flag; the other side's flag is not
            // checked.
            if (!Self)
            {
                // Derives a key for this definition through a chain of helper calls. The other
                // definition goes through a parallel chain, and the final call compares the two
                // and its result is returned unchanged.
                var hostId = GraphNodeElement.Get(ReferenceInfoHost.Get(this)).Identifier();
                return ShortIdCompareTo.Invoke(ref hostId,
                    GraphNodeElement.Get(ReferenceInfoHost.Get(other))
                        .Identifier());
            }

            // Self-links sort by forward name using ordinal, culture-free comparison. Null sorts
            // before any string, Forward "a" against "b" gives a negative result, and two nulls
            // compare equal.
            return string.CompareOrdinal(Forward, other.Forward);
        }

        // A null other is handled as in the object overload: this instance sorts after it.
        return 1;
    }
}
