/*
 * Call proxy; stores a record cursor as the batch it is.
 */
namespace Ledger;

internal static partial class RecordCursors
{
    internal static IOperationBatch GetBatch(object cursor) => (IOperationBatch)cursor;

    internal static IOperationBatch From(object cursor) => GetBatch(cursor);
}
