/*
 * Call proxy; orders an ordered key against a field provider.
 */
namespace Ledger;

internal static partial class OrderedKeyCompareTo
{
    internal static int Run(OrderedKey key, IFieldProvider other) => key.CompareTo(other);
}
