namespace BelteRia.Interchange.Interfaces;

public partial interface IBasis
{
    bool IsIdentity { get; }
    bool IsRequired { get; }
    bool IsAlternate { get; }
    /// <summary>
    /// Default constraint of the column, or null.
    /// </summary>
    string? Name { get; }
}
