/*
 * Call proxy; views a value as a fragment source, or gives null.
 */
namespace Ledger;

internal static partial class FragmentSourceCast
{
    internal static IFragmentSource? TryCast(object value) => value as IFragmentSource;
}
