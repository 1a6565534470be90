/*
 * Call proxy; sets the wait flag of a configuration entry.
 */
namespace Ledger;

internal static partial class ConfigurationEntryWaitSetter
{
    internal static void Call(ConfigurationEntry entry, bool value) => entry.Wait = value;
}
