using System.Collections.ObjectModel;
using BelteRia.Interchange.Interfaces;

namespace BelteRia.Domain;

public sealed partial record EntityDefinition
{
    public Collection<IAttribute> PrimaryKeys { get; } = new();
    public Collection<IAttribute> AlternateKeys { get; } = new();
    public Collection<IAttribute> ForeignKeys { get; } = new();
}
