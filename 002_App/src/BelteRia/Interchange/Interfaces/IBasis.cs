/*
 * What an attribute is based on; IsBasis marks an attribute that refers to another entity.
 */
namespace BelteRia.Interchange.Interfaces;

public partial interface IBasis
{
    bool IsBasis { get; }
}
