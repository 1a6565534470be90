/*
 * Call proxy; whether a bind path is inclusive.
 */
namespace Ledger;

internal static partial class BindPathAsWas
{
    internal static bool Invoke(BindPath path) => path.AsWas;
}
