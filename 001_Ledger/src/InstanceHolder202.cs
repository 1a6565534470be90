/*
 * Call proxy; reads the principal element of a principal cache.
 */
namespace Ledger;

internal static partial class InstanceHolder202
{
    internal static IElement Invoke(PrincipalCache cache) => cache.Principal;
}
