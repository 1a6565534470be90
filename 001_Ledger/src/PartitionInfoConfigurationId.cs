/*
 * Call proxy; reads the id that a partition is ordered by.
 */
namespace Ledger;

internal static partial class PartitionInfoConfigurationId
{
    internal static global::BelteRia.Identity.ShortId GetId(IPartitionInfo partition) => partition.ConfigurationId;
    internal static global::BelteRia.Identity.ShortId Get(IPartitionInfo partition) => GetId(partition);
}
