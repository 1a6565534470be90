/*
 * One model mapped from a databank: when and from what it was made, its names and its entities.
 * Assign numbers the entities in order once they are all derived.
 */
using BelteRia.Interchange.Interfaces;

namespace BelteRia.Domain;

public sealed partial record DatabankModel(
    DateTime Created,
    string Id,
    string Key,
    byte Version,
    string Owner,
    string Source,
    string Server,
    string Module,
    string Space,
    bool AllRelations,
    bool Remark,
    IEnumerable<IEntity> Entities,
    IEnumerable<IRange> Ranges,
    IEnumerable<IProgramTag> Programs,
    IEnumerable<IModelTag> Tags,
    int Alias,
    string Timeline) : IModel
{
    public string? Archive { get; set; }

    /// <summary>
    /// Gives each entity its 1-based position as its alias.
    /// </summary>
    public void Assign()
    {
        var alias = 0;
        foreach (var entity in Entities)
        {
            entity.Alias = ++alias;
        }
    }
}
