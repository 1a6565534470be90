/*
 * Call proxy; the base folder of a page.
 */
namespace Ledger;

internal static partial class ValidatorHolder
{
    internal static string Get(IPageRecord page) => page.Folder;
}
