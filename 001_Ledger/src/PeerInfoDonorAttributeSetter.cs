/*
 * Call proxy; sets the donor column of a column pair.
 */
namespace Ledger;

internal static partial class PeerInfoDonorAttributeSetter
{
    internal static void Call(IPeerInfo peer, IColumnDefinition column) => peer.DonorAttribute = column;
}
