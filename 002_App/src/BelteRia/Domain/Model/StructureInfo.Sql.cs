using BelteRia.Reference;

namespace BelteRia.Domain;

/// <summary>
/// The SQL Server import settles interpret and restriction after the structure is made.
/// </summary>
public sealed partial record StructureInfo
{
    public Interpret Interpret { get; set; } = Interpret;
    public Restriction Restriction { get; set; } = Restriction;
}
