/*
 * Call proxy; slices one fragment's records into blocks of at most cap records (Transaction.Frag).
 */
namespace Ledger;

internal static partial class FragmentChunker
{
    internal static System.Collections.ObjectModel.Collection<IProgramElement> Invoke(IProgramElement fragment, int cap) => Transaction.Frag(fragment, cap);
}
