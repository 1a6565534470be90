/*
 * Call proxy; sets the scope of a configuration entry.
 */
namespace Ledger;

internal static partial class ConfigurationEntryScopeSetter
{
    internal static void Call(ConfigurationEntry entry, LevelKind value) => entry.Scope = value;
}
