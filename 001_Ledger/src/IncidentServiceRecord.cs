/*
 * Call proxy; the stored record of an incident, made by the incident service.
 */
using System.Collections.Generic;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

internal static partial class IncidentServiceRecord
{
    internal static IRecordBinary Invoke(IIncidentService service, ShortId incidentId, IncidentException incident, IEnumerable<IProgramInfo> programs, Compress compress) => service.Record(incidentId, incident, programs, compress);
}
