/*
 * A quota record: an operation batch with the lower and upper bounds of its span, as
 * RecordBound holds them.
 */
namespace Ledger;

public partial interface IQuotaRecord
{
    IOperationBatch Record { get; }

    long Lower { get; }

    long Upper { get; }
}
