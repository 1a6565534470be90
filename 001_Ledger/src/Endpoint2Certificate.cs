/*
 * Call proxy; the optional certificate of an endpoint.
 */
namespace Ledger;

internal static partial class Endpoint2Certificate
{
    internal static string? Get(IEndpoint2 endpoint) => endpoint.Certificate;
}
