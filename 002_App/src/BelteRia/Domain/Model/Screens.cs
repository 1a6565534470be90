/*
 * The screens' names for attribute, basis, data type and association members.
 */
using BelteRia.Interchange.Interfaces;

namespace BelteRia.Domain;

public sealed partial record AttributeDefinition
{
    public string Origin => Name;

    public string LinearId8 => Fork;
}

/// <summary>
/// Primary is set by the SQL Server import; Foreign is IsBasis; the name is the default constraint.
/// </summary>
public sealed partial record BasisInfo
{
    public bool Primary { get; init; }

    public bool Identity => IsIdentity;

    public bool Foreign => IsBasis;

    public bool Nullable => !IsRequired;

    public string? DefaultConstraint => Name;
}

public sealed partial record BaseDataInfo
{
    public string SystemType => Name;

    public int MaximumLength => Length;

    public int NumericPrecision => Precision;

    public int NumericScale => Scale;
}

/// <summary>
/// Host and donor are the forks of the joined entities; the SQL Server import sets the entities.
/// ProgramId is the Origin, the id of the model the association was made in.
/// </summary>
public sealed partial record AssociateDefinition
{
    public string Origin { get; set; } = Origin;

    public string ProgramId { get => Origin; set => Origin = value; }

    public string Host => HostFork;

    public string Donor => TargetFork;

    public IEntity HostEntity { get; init; } = null!;

    public IEntity DonorEntity { get; init; } = null!;

    public IEnumerable<IAssociation> Associations => Pairs;
}

public sealed partial record AssociationDefinition
{
    public IAttribute HostAttribute { get; init; } = null!;

    public IAttribute DonorAttribute { get; init; } = null!;
}
