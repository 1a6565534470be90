/*
 * Call proxy; sets the transition of a transition holder.
 */
namespace Ledger;

internal static partial class TransitionBinder
{
    internal static void Invoke(TransitionHolder holder, ITransitionState transition) => holder.Transition = transition;
}
