/*
 * Call proxy; the block a transition is held in, which carries the incident it failed with (null for a transition of another kind).
 */
namespace Ledger;

internal static partial class TransitionErrors
{
    internal static Block? Extract(ITransitionState transition) => transition as Block;
}
