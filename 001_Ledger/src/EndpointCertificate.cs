/*
 * Call proxy; the optional certificate of an endpoint; one selects https.
 */
namespace Ledger;

internal static partial class EndpointCertificate
{
    internal static string? Get(IEndpoint endpoint) => endpoint.Certificate;
}
