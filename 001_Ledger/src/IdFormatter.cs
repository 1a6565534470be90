/*
 * Call proxy; renders a ShortId as its text.
 */
namespace Ledger;

internal static partial class IdFormatter
{
    internal static string Format(global::BelteRia.Identity.ShortId id) => id.ToString();

    internal static string Apply(global::BelteRia.Identity.ShortId id) => Format(id);

    internal static string Convert(global::BelteRia.Identity.ShortId id) => Format(id);

    internal static string From(global::BelteRia.Identity.ShortId id) => Format(id);

    internal static string Build(global::BelteRia.Identity.ShortId id) => Format(id);

    internal static string Invoke(global::BelteRia.Identity.ShortId id) => Format(id);

    internal static string Resolve(global::BelteRia.Identity.ShortId id) => Format(id);
}
