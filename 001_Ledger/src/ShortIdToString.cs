/*
 * Call proxy; renders an id as its eight-character text.
 */
namespace Ledger;

internal static partial class ShortIdToString
{
    internal static string Get(global::BelteRia.Identity.ShortId id) => id.ToString();

    internal static string Format(global::BelteRia.Identity.ShortId id) => Get(id);
    internal static string Invoke(ref global::BelteRia.Identity.ShortId id, global::System.IFormatProvider provider) => id.ToString(provider);
}
