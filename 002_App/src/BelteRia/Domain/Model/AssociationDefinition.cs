/*
 * One attribute pair of an association: the referring attribute's fork and the target key's fork.
 */
using BelteRia.Interchange.Interfaces;

namespace BelteRia.Domain;

public sealed partial record AssociationDefinition(
    string SourceFork,
    string TargetFork,
    int Alias,
    string Id) : IAssociation;
