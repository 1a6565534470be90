/*
 * Call proxy; reads the upper bound of a bind path.
 */
namespace Ledger;

internal static partial class StaticHolder52
{
    internal static long Invoke(BindPath path) => path.Upper;
}
