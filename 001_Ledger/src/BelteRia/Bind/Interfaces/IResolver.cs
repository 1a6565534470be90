/*
 * Turns a payload into the product type a caller asks for.
 */
namespace BelteRia.Bind.Interfaces;

public partial interface IResolver
{
    T Product<T>(byte[] binary, BelteRia.Reference.Compress compress);
}
