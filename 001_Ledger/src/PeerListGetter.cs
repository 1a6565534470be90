/*
 * Call proxy; reads the column pairs of an association.
 */
namespace Ledger;

internal static partial class PeerListGetter
{
    internal static System.Collections.Generic.IEnumerable<IPeerInfo> Call(IAssociationRecord association) => association.Associations;
}
