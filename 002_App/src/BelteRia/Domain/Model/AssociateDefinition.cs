/*
 * A one-way association from a host entity to a target entity, with the attribute pairs that join
 * them.
 */
using BelteRia.Interchange.Interfaces;
using BelteRia.Reference;

namespace BelteRia.Domain;

public sealed partial record AssociateDefinition(
    string Id,
    string Origin,
    string HostFork,
    string TargetFork,
    string Fork,
    Cardinality Cardinality,
    AggLock Lock,
    IEnumerable<IAssociateTag> Tags,
    IEnumerable<IAssociation> Pairs,
    int Alias,
    string Timeline) : IAssociate;
