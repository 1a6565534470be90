/*
 * One item a transform maps: its name, the location its source is read from (rewritten by the
 * import to the realm folder) and the models mapped from it.
 */
using System.Collections.ObjectModel;
using BelteRia.Interchange.Interfaces;

namespace BelteRia.Domain.Interfaces;

public partial interface IMapped
{
    string Name { get; }
    string Location { get; set; }
    Collection<IModel> Models { get; }
}
