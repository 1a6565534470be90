/*
 * Gap: a source of records (a group of elements, as ElementVariant holds it).
 */
namespace Ledger;

public partial interface IRecordSource2
{
    string GetName();

    System.Collections.Generic.IEnumerable<IElement> GetItems();
}
