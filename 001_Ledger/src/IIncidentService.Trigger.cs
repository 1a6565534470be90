/*
 * The trigger message the incident service makes of an incident, which ApiPipeline records
 * against a failed synchronization.
 */
namespace Ledger;

public partial interface IIncidentService
{
    ITriggerMessage Trigger(IncidentException incident);
}
