/*
 * Gap: a quota record.
 */
namespace Ledger;

public partial interface IQuotaRecord
{
    IOperationBatch Record { get; }
}
