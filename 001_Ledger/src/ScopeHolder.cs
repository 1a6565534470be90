/*
 * Call proxy; runs one transition of a transaction scope at a sequence.
 */
namespace Ledger;

internal static partial class ScopeHolder
{
    internal static void Invoke(ITransactionScope scope, IProgramStore store, ITransitionState transition, long sequence, System.Threading.CancellationToken cancellationToken) => scope.Transition(store, transition, sequence, cancellationToken);
}
