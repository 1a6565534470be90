/*
 * Call proxy; sets the memory of a configuration entry.
 */
namespace Ledger;

internal static partial class ConfigurationEntryMemorySetter
{
    internal static void Call(ConfigurationEntry entry, IPartitionInfo2 value) => entry.Memory = value;
}
