/*
 * A listener that serves remote calls for a realm.
 */
namespace Ledger;

public partial interface ActiveListener
{
    IClusterClient Realm { get; }

    void Die();

    void Resume(ICertificateSettings? caller, ushort stateId);
}
