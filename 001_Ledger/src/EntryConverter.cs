/*
 * Call proxy; views an object as a key holder (null when it is not one).
 */
namespace Ledger;

internal static partial class EntryConverter
{
    internal static IKeyHolder AsKeyHolder(object value) => value as IKeyHolder;
}
