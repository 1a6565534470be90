/*
 * Call proxy; sets the acidity of a transaction definition.
 */
namespace Ledger;

internal static partial class TransactionDefinitionAciditySetter
{
    internal static void Invoke(ITransactionDefinition transaction, BelteRia.Reference.Acidity acidity) => transaction.Acidity = acidity;
}
