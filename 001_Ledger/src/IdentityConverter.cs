/*
 * Call proxy; turns an id into its 64-bit key.
 */
namespace Ledger;

internal static partial class IdentityConverter
{
    internal static long Build(global::BelteRia.Identity.ShortId id) => id.Key;

    internal static long Convert(global::BelteRia.Identity.ShortId id) => id.Key;

    internal static long Create(global::BelteRia.Identity.ShortId id) => id.Key;

    internal static long From(global::BelteRia.Identity.ShortId id) => id.Key;

    internal static long Resolve(global::BelteRia.Identity.ShortId id) => id.Key;

    internal static long ToKey(global::BelteRia.Identity.ShortId id) => id.Key;

    internal static long ToNumber(global::BelteRia.Identity.ShortId id) => id.Key;

    internal static long ToValue(global::BelteRia.Identity.ShortId id) => id.Key;
}
