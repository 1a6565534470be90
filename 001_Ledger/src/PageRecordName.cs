/*
 * Call proxy; reads the name of a page.
 */
namespace Ledger;

internal static partial class PageRecordName
{
    internal static string Get(IPageRecord page) => page.Name;
}
