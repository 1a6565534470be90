/*
 * Call proxy; reads the continuum of a transition.
 */
namespace Ledger;

internal static partial class TransitionStateContinuum
{
    internal static BelteRia.Acid.Interfaces.IContinuum Invoke(ITransitionState transition) => transition.Continuum;
    internal static BelteRia.Acid.Interfaces.IContinuum Call(ITransitionState transition) => transition.Continuum;
    internal static BelteRia.Acid.Interfaces.IContinuum Apply(ITransitionState transition) => transition.Continuum;
}
