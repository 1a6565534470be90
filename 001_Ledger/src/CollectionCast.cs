/*
 * Call proxy; a value as a collection, or null when it is none.
 */
namespace Ledger;

internal static partial class CollectionCast
{
    internal static System.Collections.ICollection? Cast(object? value) => value as System.Collections.ICollection;
}
