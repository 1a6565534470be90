/*
 * Call proxy; tells whether a transaction id is set (not the empty id).
 */
namespace Ledger;

internal static partial class ShortIdEquals
{
    internal static bool Invoke(ref global::BelteRia.Identity.ShortId id) => !id.Equals(default(global::BelteRia.Identity.ShortId));
}
