/*
 * Call proxy; reads the outer position of a bind path.
 */
namespace Ledger;

internal static partial class BindPathOuter
{
    internal static long Invoke(BindPath path) => path.Outer;
}
