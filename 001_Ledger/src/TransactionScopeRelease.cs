/*
 * Call proxy; releases the next queued transaction scope.
 */
namespace Ledger;

internal static partial class TransactionScopeRelease
{
    internal static void Invoke(ITransactionScope scope) => scope.Release();
}
