/*
 * Call proxy; the name of a page, a ShortId as text.
 */
namespace Ledger;

internal static partial class PageKeyAccessor
{
    internal static string Get(IPageRecord page) => page.Name;
}
