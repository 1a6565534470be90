/*
 * Call proxy; views a value as a partition description, or gives null.
 */
namespace Ledger;

internal static partial class SpreadCaster
{
    internal static IPartitionInfo? Cast(object value) => value as IPartitionInfo;
}
