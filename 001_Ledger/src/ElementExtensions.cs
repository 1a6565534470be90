/*
 * The id of an element or keyed item, as some callers name it.
 */
namespace Ledger;

internal static partial class ElementExtensions
{
    internal static global::BelteRia.Identity.ShortId c7ba7b7e63332fcc72ccd7814e3e0d4f2(this IElement element) => element.Identifier();

    internal static global::BelteRia.Identity.ShortId c7ba7b7e63332fcc72ccd7814e3e0d4f2(this IKeyedItem item) => item.Identifier();
}
