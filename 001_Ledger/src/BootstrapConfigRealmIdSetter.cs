/*
 * Call proxy; sets the realm id of a bootstrap configuration.
 */
namespace Ledger;

internal static partial class BootstrapConfigRealmIdSetter
{
    internal static void Call(BootstrapConfig config, string value) => config.RealmId = value;
}
