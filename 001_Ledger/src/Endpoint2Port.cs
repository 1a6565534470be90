/*
 * Call proxy; the port of an endpoint.
 */
namespace Ledger;

internal static partial class Endpoint2Port
{
    internal static ushort Get(IEndpoint2 endpoint) => endpoint.Port;
}
