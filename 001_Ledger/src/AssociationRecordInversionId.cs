/*
 * Call proxy; reads the inversion id of an association, the key of its alias.
 */
namespace Ledger;

internal static partial class AssociationRecordInversionId
{
    internal static string Invoke(IAssociationRecord association) => association.InversionId;
    internal static string Get(IAssociationRecord association) => Invoke(association);
}
