/*
 * Call proxy; reads the lower bound of a bind path.
 */
namespace Ledger;

internal static partial class SharedHolder21
{
    internal static long Invoke(BindPath path) => path.Lower;
}
