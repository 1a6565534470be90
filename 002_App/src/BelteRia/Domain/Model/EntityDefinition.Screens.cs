using BelteRia.Interchange.Interfaces;
using BelteRia.Reference;

namespace BelteRia.Domain;

/// <summary>
/// The screens' names for an entity's members: Attributes are its Features, Associates its
/// Dependents, Affiliate its Extends, LinearId8 its Fork.
/// </summary>
public sealed partial record EntityDefinition
{
    public bool Include { get; set; } = true;

    public string Formal => $"{Schema}.{Name}";

    public string Origin => Name;

    public string LinearId8 => Fork;

    public Affiliate Affiliate { get => Extends; set => Extends = value; }

    public IList<IAttribute> Attributes => Features;

    public IEnumerable<IAssociate> Associates => Dependents;

    public override string ToString() => Formal;
}
