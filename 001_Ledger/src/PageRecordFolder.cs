/*
 * Call proxy; the base folder of a page.
 */
namespace Ledger;

internal static partial class PageRecordFolder
{
    internal static string Get(IPageRecord page) => page.Folder;
}
