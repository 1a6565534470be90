/*
 * Call proxy; reads the transition a transition holder carries.
 */
namespace Ledger;

internal static partial class TransitionHolderTransition
{
    internal static ITransitionState Invoke(ITransitionHolder holder) => holder.Transition;
    internal static ITransitionState Apply(ITransitionHolder holder) => holder.Transition;
}
