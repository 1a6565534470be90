/*
 * Call proxy; sets the transitions of a transaction definition.
 */
namespace Ledger;

internal static partial class TransactionDefinitionTransitionsSetter
{
    internal static void Invoke(ITransactionDefinition transaction, System.Collections.Generic.IEnumerable<ITransitionState> transitions) => transaction.Transitions = transitions;
}
