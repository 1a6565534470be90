/*
 * Gap: the information of a peer.
 */
namespace Ledger;

public partial interface IPeerInfo
{
}
