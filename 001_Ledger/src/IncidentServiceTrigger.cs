/*
 * Call proxy; the trigger message the incident service makes of an incident.
 */
namespace Ledger;

internal static partial class IncidentServiceTrigger
{
    internal static ITriggerMessage Apply(IIncidentService service, IncidentException incident) => service.Trigger(incident);
}
