/*
 * Call proxy; keys the fragments of a transition by id, each with its blocks (Transaction.Frag), as pairs.
 */
namespace Ledger;

internal static partial class TransitionFragments
{
    internal static System.Collections.Generic.IEnumerable<(long, System.Collections.ObjectModel.Collection<IProgramElement>)> Invoke(System.Collections.Generic.IEnumerable<IProgramElement> fragments, int cap)
    {
        foreach (var pair in Transaction.Frag(fragments, cap))
        {
            yield return (pair.Key, pair.Value);
        }
    }
}
