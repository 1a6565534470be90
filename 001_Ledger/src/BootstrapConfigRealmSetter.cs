/*
 * Call proxy; sets the realm of a bootstrap configuration.
 */
namespace Ledger;

internal static partial class BootstrapConfigRealmSetter
{
    internal static void Call(BootstrapConfig config, string value) => config.Realm = value;
}
