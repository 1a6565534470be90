/*
 * Call proxy; reads the deposits of a transition.
 */
namespace Ledger;

internal static partial class DepositSource
{
    internal static System.Collections.Generic.IEnumerable<Deposit> Invoke(ITransitionState transition) => transition.Deposits;
    internal static System.Collections.Generic.IEnumerable<Deposit> Call(ITransitionState transition) => transition.Deposits;
    internal static System.Collections.Generic.IEnumerable<Deposit> Apply(ITransitionState transition) => transition.Deposits;
}
