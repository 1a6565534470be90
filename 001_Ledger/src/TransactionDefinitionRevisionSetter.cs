/*
 * Call proxy; sets the revision record of a transaction definition.
 */
namespace Ledger;

internal static partial class TransactionDefinitionRevisionSetter
{
    internal static void Invoke(ITransactionDefinition transaction, ITransactionRecord revision) => transaction.Revision = revision;
}
