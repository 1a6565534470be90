/*
 * The structure of an attribute: how many values, of what category, read how.
 */
namespace BelteRia.Interchange.Interfaces;

public partial interface IStructure
{
}
