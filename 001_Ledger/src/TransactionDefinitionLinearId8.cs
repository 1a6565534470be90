/*
 * Call proxy; reads the linear id of a transaction definition.
 */
namespace Ledger;

internal static partial class TransactionDefinitionLinearId8
{
    internal static string Call(ITransactionDefinition transaction) => transaction.LinearId8;
}
