/*
 * Call proxy; the upper bound of a quota record (GraphLoader).
 */
namespace Ledger;

internal static partial class QuotaRecordUpper
{
    internal static long Invoke(IQuotaRecord record) => record.Upper;
}
