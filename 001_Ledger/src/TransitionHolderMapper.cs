/*
 * Call proxy; the wire form (TransitionHolder) of a transition holder, as the writer host forwards it.
 */
namespace Ledger;

internal static partial class TransitionHolderMapper
{
    internal static TransitionHolder Convert(ITransitionHolder holder) => holder as TransitionHolder ?? new TransitionHolder(holder.Transition, holder.ReadHash, holder.LinearId8);
}
