/*
 * Call proxy; reads the transitions of a transaction definition.
 */
namespace Ledger;

internal static partial class TransactionDefinitionTransitions
{
    internal static System.Collections.Generic.IEnumerable<ITransitionState> Invoke(ITransactionDefinition transaction) => transaction.Transitions;
    internal static System.Collections.Generic.IEnumerable<ITransitionState> Call(ITransactionDefinition transaction) => transaction.Transitions;
    internal static System.Collections.Generic.IEnumerable<ITransitionState> Apply(ITransactionDefinition transaction) => transaction.Transitions;
}
