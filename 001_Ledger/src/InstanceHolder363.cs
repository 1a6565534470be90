/*
 * Call proxy; sets the memory of a configuration entry.
 */
namespace Ledger;

internal static partial class InstanceHolder363
{
    internal static void Call(ConfigurationEntry entry, IPartitionInfo2 value) => entry.Memory = value;
}
