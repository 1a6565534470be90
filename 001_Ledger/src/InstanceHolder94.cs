/*
 * Call proxy; the port of an endpoint.
 */
namespace Ledger;

internal static partial class InstanceHolder94
{
    internal static ushort Get(IEndpoint endpoint) => endpoint.Port;
}
