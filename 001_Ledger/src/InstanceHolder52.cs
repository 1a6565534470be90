/*
 * Call proxy; reads the realm (name) of a cluster client.
 */
namespace Ledger;

internal static partial class InstanceHolder52
{
    internal static string Call(IClusterClient client) => client.Realm;
}
