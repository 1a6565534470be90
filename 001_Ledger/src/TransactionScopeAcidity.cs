/*
 * Call proxy; reads the state (acidity) of a transaction scope.
 */
namespace Ledger;

internal static partial class TransactionScopeAcidity
{
    internal static BelteRia.Reference.Acidity Invoke(ITransactionScope scope) => scope.Acidity;
    internal static BelteRia.Reference.Acidity Call(ITransactionScope scope) => scope.Acidity;
    internal static BelteRia.Reference.Acidity Apply(ITransactionScope scope) => scope.Acidity;
}
