/*
 * One imported databank model: its identifiers, names and entities, and the archive it was written to.
 */
namespace BelteRia.Interchange.Interfaces;

public partial interface IModel
{
    string Id { get; }
    string Key { get; }
    string Owner { get; }
    string Module { get; }
    string Space { get; }
    IEnumerable<IEntity> Entities { get; }
    /// <summary>
    /// Name of the archive file the model was last written to; null until it is written.
    /// </summary>
    string? Archive { get; set; }
}
