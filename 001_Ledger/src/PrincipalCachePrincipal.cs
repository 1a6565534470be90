/*
 * Call proxy; reads the principal element of a principal cache.
 */
namespace Ledger;

internal static partial class PrincipalCachePrincipal
{
    internal static IElement Invoke(PrincipalCache cache) => cache.Principal;
}
