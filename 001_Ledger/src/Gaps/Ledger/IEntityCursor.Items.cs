/*
 * Gap: the elements of a cursor (a program) that SearchIndex walks and resets.
 */
namespace Ledger;

public partial interface IEntityCursor
{
    System.Collections.Generic.IEnumerable<IElement> GetItems();

    void Reset();
}
