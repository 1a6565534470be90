/*
 * Call proxy; groups the fragments of transitions by key, in chunks of at most the given size (Transaction.Frag).
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ledger;

internal static partial class TransitionFragmentGroups
{
    internal static IDictionary<long, Collection<IProgramElement>> Resolve(IEnumerable<ITransitionState> transitions, int cap) => Transaction.Frag(transitions, cap);
}
