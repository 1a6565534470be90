/*
 * The basis of an attribute: whether it is required and whether it refers to another entity.
 */
using BelteRia.Interchange.Interfaces;

namespace BelteRia.Domain;

public sealed partial record BasisInfo(
    bool IsIdentity,
    bool IsRequired,
    bool IsAlternate,
    bool IsBasis,
    string? Name,
    int Alias,
    string Fork) : IBasis;
