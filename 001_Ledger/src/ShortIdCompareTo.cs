/*
 * Call proxy; orders two ids.
 */
namespace Ledger;

internal static partial class ShortIdCompareTo
{
    internal static int Invoke(ref global::BelteRia.Identity.ShortId id, global::BelteRia.Identity.ShortId other) => id.CompareTo(other);

    internal static int Compare(ref global::BelteRia.Identity.ShortId id, global::BelteRia.Identity.ShortId other) => Invoke(ref id, other);
}
