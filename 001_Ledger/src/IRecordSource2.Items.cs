/*
 * The element list of a record group that RevisionWriter and SearchIndex read and replace
 * (ElementVariant holds them).
 */
namespace Ledger;

public partial interface IRecordSource2
{
    System.Collections.Generic.IEnumerable<IElement> GetItems();

    void SetItems(System.Collections.Generic.IEnumerable<IElement> items);
}
