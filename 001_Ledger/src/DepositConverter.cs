/*
 * Call proxy; copies a deposit into a new ProgramRecord2.
 */
namespace Ledger;

internal static partial class DepositConverter
{
    internal static ProgramRecord2 Convert(Deposit deposit) => new ProgramRecord2(deposit.Denomination, (deposit as ProgramRecord2)?.RevisionKey ?? 0L, deposit.TransactionKey, deposit.AccountKey);
}
