/*
 * Call proxy; the address of an endpoint.
 */
namespace Ledger;

internal static partial class Endpoint2Uri
{
    internal static string Get(IEndpoint2 endpoint) => endpoint.Uri;
}
