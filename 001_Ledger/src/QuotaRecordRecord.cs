/*
 * Call proxy; reads the batch of a quota record.
 */
namespace Ledger;

internal static partial class QuotaRecordRecord
{
    internal static IOperationBatch Apply(IQuotaRecord record) => record.Record;

    internal static IOperationBatch Get(IQuotaRecord record) => record.Record;

    internal static IOperationBatch Invoke(IQuotaRecord record) => record.Record;
}
