/*
 * Call proxy; reads the port of a ping request.
 */
namespace Ledger;

internal static partial class PingApiPort
{
    internal static ushort Invoke(PingApi ping) => ping.Port;
}
