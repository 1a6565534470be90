/*
 * Call proxy; reads the realm (name) of a cluster client.
 */
namespace Ledger;

internal static partial class ClusterClientRealm
{
    internal static string Call(IClusterClient client) => client.Realm;
}
