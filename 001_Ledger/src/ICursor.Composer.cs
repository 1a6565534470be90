/*
 * The members of RecordCursor through which ComposedCursor hands a batch to each intersection's
 * cursor and reads its keys and values.
 */
namespace Ledger;

public partial interface ICursor
{
    void SetValue<C>(C? cursor = default);

    System.Collections.Generic.IEnumerable<string> GetItemStrings(bool isDefaultAsIs);
}
