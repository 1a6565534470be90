/*
 * Call proxy; reads the acidity of a transaction definition.
 */
namespace Ledger;

internal static partial class TransactionDefinitionAcidity
{
    internal static BelteRia.Reference.Acidity Invoke(ITransactionDefinition transaction) => transaction.Acidity;
    internal static BelteRia.Reference.Acidity Call(ITransactionDefinition transaction) => transaction.Acidity;
    internal static BelteRia.Reference.Acidity Apply(ITransactionDefinition transaction) => transaction.Acidity;
}
