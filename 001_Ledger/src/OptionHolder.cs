/*
 * Call proxy; reads the id of a partition.
 */
namespace Ledger;

internal static partial class OptionHolder
{
    internal static global::BelteRia.Identity.ShortId GetId(IPartitionInfo partition) => partition.ConfigurationId;

    internal static global::BelteRia.Identity.ShortId Get(IPartitionInfo partition) => GetId(partition);
}
