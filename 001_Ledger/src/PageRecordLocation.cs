/*
 * Call proxy; reads the location of a page.
 */
namespace Ledger;

internal static partial class PageRecordLocation
{
    internal static string Get(IPageRecord page) => page.Location;
}
