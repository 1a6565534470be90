/*
 * Call proxy; orders a fragment block against a fragment source.
 */
namespace Ledger;

internal static partial class FragmentBlockCompareTo
{
    internal static int Invoke(FragmentBlock block, IFragmentSource other) => block.CompareTo(other);
}
