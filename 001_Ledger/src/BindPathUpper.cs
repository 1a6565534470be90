/*
 * Call proxy; reads the upper bound of a bind path.
 */
namespace Ledger;

internal static partial class BindPathUpper
{
    internal static long Invoke(BindPath path) => path.Upper;
}
