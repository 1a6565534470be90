/*
 * Call proxy; reads the revision record of a transaction definition.
 */
namespace Ledger;

internal static partial class TransactionDefinitionRevision
{
    internal static ITransactionRecord Invoke(ITransactionDefinition transaction) => transaction.Revision;
    internal static ITransactionRecord Call(ITransactionDefinition transaction) => transaction.Revision;
    internal static ITransactionRecord Apply(ITransactionDefinition transaction) => transaction.Revision;
}
