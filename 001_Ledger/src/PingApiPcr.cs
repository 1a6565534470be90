/*
 * Call proxy; reads the program record id (pcr) of a ping request.
 */
namespace Ledger;

internal static partial class PingApiPcr
{
    internal static int Invoke(PingApi ping) => ping.Pcr;
}
