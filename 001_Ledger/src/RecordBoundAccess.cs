/*
 * Call proxy; reads the batch of a record bound.
 */
namespace Ledger;

internal static partial class RecordBoundAccess
{
    internal static IOperationBatch Invoke(in RecordBound bound) => bound.Record;
}
