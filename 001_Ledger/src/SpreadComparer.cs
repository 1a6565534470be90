/*
 * Call proxy; compares two partition descriptions.
 */
namespace Ledger;

internal static partial class SpreadComparer
{
    internal static int Compare(SpreadKey key, IPartitionInfo other) => key.CompareTo(other);
}
