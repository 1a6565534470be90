/*
 * Call proxy; sets the state (acidity) of a transaction scope.
 */
namespace Ledger;

internal static partial class TransactionScopeAciditySetter
{
    internal static void Invoke(ITransactionScope scope, BelteRia.Reference.Acidity acidity) => scope.Acidity = acidity;
    internal static void Call(ITransactionScope scope, BelteRia.Reference.Acidity acidity) => scope.Acidity = acidity;
    internal static void Apply(ITransactionScope scope, BelteRia.Reference.Acidity acidity) => scope.Acidity = acidity;
}
