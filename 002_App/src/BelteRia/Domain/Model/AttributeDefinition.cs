/*
 * One attribute of an entity: its names, path, data type, structure and basis.
 */
using BelteRia.Interchange.Interfaces;
using BelteRia.Reference;

namespace BelteRia.Domain;

public sealed partial record AttributeDefinition(
    int Ordinal,
    string Name,
    string Formal,
    string Caption,
    string Description,
    string Path,
    bool IsKey,
    Collective Collective,
    bool SyncStatus,
    IEnumerable<IAttributeTag> Tags,
    IBaseData BaseData,
    IStructure Structure,
    IBasis? Basis,
    int Alias,
    string Fork) : IAttribute;
