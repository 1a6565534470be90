/*
 * Call proxy; reads the realm id of a cluster client.
 */
using BelteRia.Identity;

namespace Ledger;

internal static partial class ClusterClientRealmId
{
    internal static ShortId Call(IClusterClient client) => client.RealmId;
    internal static ShortId From(IClusterClient client) => client.RealmId;
}
