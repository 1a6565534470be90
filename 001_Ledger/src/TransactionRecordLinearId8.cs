/*
 * Call proxy; reads the linear id of a revision record.
 */
namespace Ledger;

internal static partial class TransactionRecordLinearId8
{
    internal static string Call(ITransactionRecord revision) => revision.LinearId8;
}
