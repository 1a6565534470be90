/*
 * Call proxy; reads the host column id of a column pair.
 */
namespace Ledger;

internal static partial class PeerInfoHost
{
    internal static string Call(IPeerInfo peer) => peer.Host;
    internal static string Invoke(IPeerInfo peer) => Call(peer);
}
