/*
 * Call proxy; reads the id (text) of a page.
 */
namespace Ledger;

internal static partial class PageRecordLinearId8
{
    internal static string Get(IPageRecord page) => page.LinearId8;
}
