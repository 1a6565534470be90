/*
 * Call proxy; sets the transaction id of a program record.
 */
namespace Ledger;

internal static partial class ProgramRecordTransactionIdSetter
{
    internal static void Invoke(ProgramRecord record, string transactionId) => record.TransactionId = transactionId;
}
