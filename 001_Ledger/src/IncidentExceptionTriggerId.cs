/*
 * Call proxy; reads the trigger id of an incident.
 */
namespace Ledger;

internal static partial class IncidentExceptionTriggerId
{
    internal static global::BelteRia.Identity.ShortId Invoke(IncidentException incident) => incident.TriggerId;
}
