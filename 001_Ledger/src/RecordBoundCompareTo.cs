/*
 * Call proxy; orders a record bound against a quota record.
 */
namespace Ledger;

internal static partial class RecordBoundCompareTo
{
    internal static int Invoke(in RecordBound bound, IQuotaRecord other) => bound.CompareTo(other);
}
