/*
 * Call proxy; reads the position that a transaction record stands at.
 */
namespace Ledger;

internal static partial class TransactionRecordCounter
{
    internal static long Apply(ITransactionRecord record) => record.Counter;

    internal static long Invoke(ITransactionRecord record) => record.Counter;

    internal static long Call(ITransactionRecord record) => record.Counter;

    internal static long Get(ITransactionRecord record) => record.Counter;
}
