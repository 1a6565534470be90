/*
 * Call proxy; reads the realm id of a realm location.
 */
namespace Ledger;

internal static partial class RealmLocationRealmId
{
    internal static string Get(IRealmLocation location) => location.RealmId;
}
