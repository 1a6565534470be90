/*
 * The structure of an attribute: cardinality, category, reading and restriction.
 */
using BelteRia.Interchange.Interfaces;
using BelteRia.Reference;

namespace BelteRia.Domain;

public sealed partial record StructureInfo(
    Cardinality Cardinality,
    Fusion Fusion,
    Interpret Interpret,
    Restriction Restriction,
    string? Name,
    int Alias,
    string Fork) : IStructure;
