/*
 * Call proxy; reads the revision id of an association.
 */
namespace Ledger;

internal static partial class AssociationRecordRevisionId
{
    internal static string Invoke(IAssociationRecord association) => association.RevisionId;
}
