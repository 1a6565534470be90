namespace BelteRia.Interchange.Interfaces;

public partial interface IAttribute
{
    /// <summary>
    /// The column name.
    /// </summary>
    string Origin { get; }
    string LinearId8 { get; }
}

public partial interface IBasis
{
    bool Primary { get; }
    bool Identity { get; }
    bool Foreign { get; }
    bool Nullable { get; }
    string? DefaultConstraint { get; }
}

public partial interface IBaseData
{
    string SystemType { get; }
    int MaximumLength { get; }
    int NumericPrecision { get; }
    int NumericScale { get; }
}

public partial interface IAssociate
{
    string Host { get; }
    string Donor { get; }
    string ProgramId { get; set; }
    BelteRia.Reference.Cardinality Cardinality { get; }
    IEntity HostEntity { get; }
    IEntity DonorEntity { get; }
    IEnumerable<IAssociation> Associations { get; }
}

public partial interface IAssociation
{
    IAttribute HostAttribute { get; }
    IAttribute DonorAttribute { get; }
}
