/*
 * Call proxy; reads the donor column id of a column pair.
 */
namespace Ledger;

internal static partial class PeerInfoDonor
{
    internal static string Call(IPeerInfo peer) => peer.Donor;
    internal static string Invoke(IPeerInfo peer) => Call(peer);
}
