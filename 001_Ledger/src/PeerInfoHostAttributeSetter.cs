/*
 * Call proxy; sets the host column of a column pair.
 */
namespace Ledger;

internal static partial class PeerInfoHostAttributeSetter
{
    internal static void Call(IPeerInfo peer, IColumnDefinition column) => peer.HostAttribute = column;
}
