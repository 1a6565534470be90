/*
 * Call proxy; reads the time limit of a transaction definition.
 */
namespace Ledger;

internal static partial class TransactionRootReader
{
    internal static BelteRia.Acid.Interfaces.ITimeLimit Invoke(ITransactionDefinition transaction) => transaction.TimeLimit;
    internal static BelteRia.Acid.Interfaces.ITimeLimit Call(ITransactionDefinition transaction) => transaction.TimeLimit;
    internal static BelteRia.Acid.Interfaces.ITimeLimit Apply(ITransactionDefinition transaction) => transaction.TimeLimit;
}
