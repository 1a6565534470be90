/*
 * Call proxy; sets the meta flag of a configuration entry.
 */
namespace Ledger;

internal static partial class ConfigurationEntryCsMetaSetter
{
    internal static void Call(ConfigurationEntry entry, bool value) => entry.CsMeta = value;
}
