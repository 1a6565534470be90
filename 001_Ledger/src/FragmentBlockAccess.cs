/*
 * Call proxy; reads the fragment of a fragment block.
 */
namespace Ledger;

internal static partial class FragmentBlockAccess
{
    internal static IProgramElement Invoke(FragmentBlock block) => block.Fragment;
}
