/*
 * One attribute pair of an association: the referring attribute and the key it points to.
 */
namespace BelteRia.Interchange.Interfaces;

public partial interface IAssociation
{
}
