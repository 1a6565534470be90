/*
 * One record operation of an element scope: checked against the element, then flushed to
 * it or cancelled; records order by their record key.
 */
namespace Ledger;

public partial interface IRecord
{
    long RecordKey { get; }

    void Compare(ITreeIndex element);

    void Flush(ITreeIndex element);

    void Cancel();
}
