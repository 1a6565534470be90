/*
 * Call proxy; the host of an endpoint.
 */
namespace Ledger;

internal static partial class EndpointUri
{
    internal static string Get(IEndpoint endpoint) => endpoint.Uri;
}
