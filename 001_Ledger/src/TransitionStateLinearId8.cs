/*
 * Call proxy; reads the linear id of a transition.
 */
namespace Ledger;

internal static partial class TransitionStateLinearId8
{
    internal static string Invoke(ITransitionState transition) => transition.LinearId8;
    internal static string Call(ITransitionState transition) => transition.LinearId8;
    internal static string Apply(ITransitionState transition) => transition.LinearId8;
}
