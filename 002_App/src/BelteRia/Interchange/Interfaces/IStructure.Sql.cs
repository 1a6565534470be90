using BelteRia.Reference;

namespace BelteRia.Interchange.Interfaces;

public partial interface IStructure
{
    Cardinality Cardinality { get; }
    Fusion Fusion { get; }
    Interpret Interpret { get; set; }
    Restriction Restriction { get; set; }
}
