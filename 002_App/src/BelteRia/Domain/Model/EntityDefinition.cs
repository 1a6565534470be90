/*
 * One entity of a model: its names, attributes (the key first) and associations.
 */
using BelteRia.Interchange.Interfaces;
using BelteRia.Reference;

namespace BelteRia.Domain;

public sealed partial record EntityDefinition(
    string Module,
    string Schema,
    string Name,
    string EntityName,
    string Caption,
    string Description,
    string Path,
    bool MasterData,
    bool SyncStatus,
    Affiliate Extends,
    IEnumerable<IElementTag> Tags,
    IList<IAttribute> Features,
    IEnumerable<IAssociate> Dependents,
    int Alias,
    string Fork) : IEntity
{
    public Affiliate Extends { get; set; } = Extends;
    public IEnumerable<IAssociate> Dependents { get; set; } = Dependents;
    public int Alias { get; set; } = Alias;
}
