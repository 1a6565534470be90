/*
 * Pairs two type-metadata instances, or one instance with a forward name for self-links, and
 * orders such pairs by a key derived from each pair. Both constructors fill the unused slot from a
 * static member instead of leaving it null, and every field is readonly afterwards.
 */
#nullable enable
using System;

namespace Ledger;

/// <summary>
///     Value object representing an association between two instances.
/// </summary>
public sealed class AssociationPair : IPeerPair, IComparable, IComparable<IPeerPair>
{
    private readonly ITypeMetadata host;
    private readonly ITypeMetadata? donor;

    private readonly string? forward; // this is for self-relationships

    /// <summary>
    ///     Constructs a new <see cref="AssociationPair" />.
    /// </summary>
    public AssociationPair(ITypeMetadata host, ITypeMetadata donor)
    {
        this.host = host;
        this.donor = donor;
        // The forward slot takes a shared static value rather than a name supplied by the caller.
        forward = PrimitiveMessage.Null;
    }

    /// <summary>
    ///     Constructs a new <see cref="AssociationPair" />.
    /// </summary>
    public AssociationPair(ITypeMetadata host, string forward)
    {
        this.host = host;
        // Likewise, donor comes from a static member when only a forward name is given.
        donor = AbsentTypeMetadata.Default;
        this.forward = forward;
    }

    /// <summary>
    ///     Gets the left instance.
    /// </summary>
    public ITypeMetadata Host
    {
        get => host;
    }

    /// <summary>
    ///     Gets the right instance.
    /// </summary>
    public ITypeMetadata? Donor => donor;

    /// <summary>
    ///     Gets the forward.
    /// </summary>
    public string? Forward => forward;

    /// <summary>
    ///     Compares this <see cref="IPeerPair" /> to another instance (CompareTo).
    /// </summary>
    public int CompareTo(object? value)
    {
        // Null sorts first, and an argument that is not an IPeerPair throws instead of being
        // ordered.
        if (value == null)
            return 1;

        if (value is not IPeerPair other)
            throw new ArgumentException("Argument must implement IAssociation");

        return CompareTo(other);
    }

    /// <summary>
    ///     Compares this <see cref="IPeerPair" /> to another instance (CompareTo).
    /// </summary>
    public int CompareTo(IPeerPair? other)
    {
        if (other != null)
        {
            var hostId = TypeMetadataField.Get(PeerPairHost.Get(this)).Identifier();
            // Binds this side's key by readonly reference, which avoids copying the key value.
            ref readonly var key = ref hostId.Key;
            var otherId = TypeMetadataField.Get(PeerPairHost.Get(other)).Identifier();
            // The ordering comes entirely from the key type's CompareTo; host, donor and forward
            // are not compared directly here.
            return key.CompareTo(otherId.Key);
        }

        return 1;
    }
}
