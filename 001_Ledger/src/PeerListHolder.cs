/*
 * Call proxy; reads the column pairs of an association.
 */
namespace Ledger;

internal static partial class PeerListHolder
{
    internal static System.Collections.Generic.IEnumerable<IPeerInfo> Invoke(IAssociationRecord association) => association.Associations;
}
