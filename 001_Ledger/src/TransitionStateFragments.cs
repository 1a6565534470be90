/*
 * Call proxy; reads the fragments of a transition.
 */
namespace Ledger;

internal static partial class TransitionStateFragments
{
    internal static System.Collections.Generic.IEnumerable<IProgramElement> Call(ITransitionState transition) => transition.Fragments;
}
