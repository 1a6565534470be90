/*
 * Call proxy; sets the culture of a configuration entry.
 */
namespace Ledger;

internal static partial class ConfigurationEntryCultureSetter
{
    internal static void Call(ConfigurationEntry entry, string value) => entry.Culture = value;
}
