/*
 * Call proxy; sets the incident id a PcrRecord carries.
 */
namespace Ledger;

internal static partial class PcrRecordIncidentIdSetter
{
    internal static void Ignite(PcrRecord record, string incidentId) => record.IncidentId = incidentId;
}
