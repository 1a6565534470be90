/*
 * Call proxy; reads the id that a partition is ordered by.
 */
namespace Ledger;

internal static partial class MirrorSettings
{
    internal static global::BelteRia.Identity.ShortId GetId(IPartitionInfo partition) => partition.ConfigurationId;
}
