/*
 * Call proxy; the port of an endpoint.
 */
namespace Ledger;

internal static partial class EndpointPort
{
    internal static ushort Get(IEndpoint endpoint) => endpoint.Port;
}
