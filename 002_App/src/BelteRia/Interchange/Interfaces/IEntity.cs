/*
 * One entity of a model: its attributes (the key first) and its associations to other entities.
 */
using BelteRia.Reference;

namespace BelteRia.Interchange.Interfaces;

public partial interface IEntity
{
    string Name { get; }
    string EntityName { get; }
    string Fork { get; }
    int Alias { get; set; }
    Affiliate Extends { get; set; }
    IList<IAttribute> Features { get; }
    IEnumerable<IAssociate> Dependents { get; set; }
}
