/*
 * Call proxy; reads the donor entity id of an association.
 */
namespace Ledger;

internal static partial class AssociationRecordDonor
{
    internal static string Call(IAssociationRecord association) => association.Donor;
    internal static string Invoke(IAssociationRecord association) => Call(association);
}
