/*
 * Call proxy; the transaction a definition is held in, which carries the incident it failed with (null for a definition of another kind).
 */
namespace Ledger;

internal static partial class DefinitionTransaction
{
    internal static Transaction? Extract(ITransactionDefinition transaction) => transaction as Transaction;
}
