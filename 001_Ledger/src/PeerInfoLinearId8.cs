/*
 * Call proxy; reads the linear id of a column pair.
 */
namespace Ledger;

internal static partial class PeerInfoLinearId8
{
    internal static string Invoke(IPeerInfo peer) => peer.LinearId8;
}
