/*
 * Call proxy; sets the revision record of a transaction definition.
 */
namespace Ledger;

internal static partial class InstanceHolder224
{
    internal static void Invoke(ITransactionDefinition transaction, ITransactionRecord revision) => transaction.Revision = revision;
}
