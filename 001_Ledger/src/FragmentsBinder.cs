/*
 * Call proxy; sets the fragments of a block.
 */
namespace Ledger;

internal static partial class FragmentsBinder
{
    internal static void Invoke(Block block, System.Collections.Generic.IEnumerable<IProgramElement> fragments) => block.Fragments = fragments;
}
