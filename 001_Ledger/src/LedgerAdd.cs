/*
 * Call proxy; records a transaction and its deposit in the ledger.
 */
namespace Ledger;

internal static partial class LedgerAdd
{
    internal static void Invoke(ILedger ledger, ITransactionDefinition transaction, Deposit deposit) => ledger.Add(transaction, deposit);
    internal static void Apply(ILedger ledger, ITransactionDefinition transaction, Deposit deposit) => ledger.Add(transaction, deposit);
}
