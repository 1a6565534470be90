/*
 * Call proxy; orders a cache entry against a key holder.
 */
namespace Ledger;

internal static partial class StaticHolder64
{
    internal static int Compare(System.IComparable<IKeyHolder> entry, IKeyHolder other) => entry.CompareTo(other);
}
