/*
 * Call proxy; reads the transaction definition a scope runs.
 */
namespace Ledger;

internal static partial class TransactionScopeTransaction
{
    internal static ITransactionDefinition Invoke(ITransactionScope scope) => scope.Transaction;
    internal static ITransactionDefinition Call(ITransactionScope scope) => scope.Transaction;
    internal static ITransactionDefinition Apply(ITransactionScope scope) => scope.Transaction;
}
