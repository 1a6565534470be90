/*
 * Call proxy; the host of an endpoint.
 */
namespace Ledger;

internal static partial class SharedHolder392
{
    internal static string Get(IEndpoint endpoint) => endpoint.Uri;
}
