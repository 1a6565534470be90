/*
 * Call proxy; the stored form (BootstrapConfig) of a bootstrap.
 */
using BelteRia.Registry.Interfaces;

namespace Ledger;

internal static partial class BootstrapConverter
{
    internal static BootstrapConfig Convert(IBootStrap boot) => boot as BootstrapConfig ?? new BootstrapConfig(boot.Realm, boot.RealmId, boot.Alias, boot.Title, boot.Dictionary, boot.Listen, boot.Configurations, boot.Locations, boot.ReadHash, boot.LinearId8);
}
