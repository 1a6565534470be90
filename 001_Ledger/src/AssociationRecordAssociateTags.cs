/*
 * Call proxy; reads the tags of an association.
 */
namespace Ledger;

internal static partial class AssociationRecordAssociateTags
{
    internal static System.Collections.Generic.IEnumerable<ITagValue> Invoke(IAssociationRecord association) => association.AssociateTags;
}
