/*
 * Call proxy; reads the column pairs of an association.
 */
namespace Ledger;

internal static partial class AssociationRecordAssociations
{
    internal static System.Collections.Generic.IEnumerable<IPeerInfo> Call(IAssociationRecord association) => association.Associations;
    internal static System.Collections.Generic.IEnumerable<IPeerInfo> Invoke(IAssociationRecord association) => association.Associations;
}
