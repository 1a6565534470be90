/*
 * Call proxy; a created collection as a list to add elements to, or null.
 */
namespace Ledger;

internal static partial class ListAccessor
{
    internal static System.Collections.IList? AsList(object collection) => collection as System.Collections.IList;
}
