/*
 * One committed serialization of a model.
 */
using BelteRia.Identity;
using BelteRia.Interchange;

namespace BelteRia.Interchange.Interfaces;

public partial interface IData
{
    Id8 Id { get; }
    Mime Mime { get; }
    byte[] Content { get; }
}
