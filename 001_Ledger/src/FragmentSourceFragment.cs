/*
 * Call proxy; reads the fragment of a fragment source.
 */
namespace Ledger;

internal static partial class FragmentSourceFragment
{
    internal static IProgramElement Apply(IFragmentSource source) => source.Fragment;

    internal static IProgramElement Invoke(IFragmentSource source) => Apply(source);
}
