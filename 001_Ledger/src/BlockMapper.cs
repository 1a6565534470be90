/*
 * Call proxy; the wire form (Block) of a transition.
 */
namespace Ledger;

internal static partial class BlockMapper
{
    internal static Block Convert(ITransitionState transition) => transition as Block ?? new Block(ContinuumConverter.Convert(transition.Continuum), transition.Fragments, transition.Deposits, transition.WriteApi, transition.ReadHash, transition.LinearId8);
}
