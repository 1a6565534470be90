/*
 * Call proxy; reads the lower bound of a bind path.
 */
namespace Ledger;

internal static partial class BindPathLower
{
    internal static long Invoke(BindPath path) => path.Lower;
}
