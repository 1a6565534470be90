namespace Ledger;

internal static partial class ShortIdCompareTo
{
    internal static int ccca58b1f345d09b72471992311a39554(ref global::BelteRia.Identity.ShortId id, global::BelteRia.Identity.ShortId other) => Invoke(ref id, other);
}
