/*
 * Call proxy; sets the content flag of a configuration entry.
 */
namespace Ledger;

internal static partial class ConfigurationEntryCsContentSetter
{
    internal static void Call(ConfigurationEntry entry, bool value) => entry.CsContent = value;
}
