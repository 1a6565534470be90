/*
 * Call proxy; views a value as a quota record, or gives null.
 */
namespace Ledger;

internal static partial class QuotaRecordCast
{
    internal static IQuotaRecord? TryCast(object value) => value as IQuotaRecord;
}
