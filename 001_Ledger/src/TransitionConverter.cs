/*
 * Call proxy; the wire form (TransitionHolder) of a transition holder; the same as TransitionHolderMapper.
 */
namespace Ledger;

internal static partial class TransitionConverter
{
    internal static TransitionHolder Convert(ITransitionHolder holder) => TransitionHolderMapper.Convert(holder);
}
