/*
 * A one-way association from one entity to another, with the attribute pairs that join them.
 */
namespace BelteRia.Interchange.Interfaces;

public partial interface IAssociate
{
}
