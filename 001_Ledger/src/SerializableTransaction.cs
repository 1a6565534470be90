/*
 * Call proxy; the serializable transaction built from a definition (Transaction.Txn).
 */
namespace Ledger;

internal static partial class SerializableTransaction
{
    internal static Transaction Resolve(ITransactionDefinition transaction) => Transaction.Txn(transaction);
}
