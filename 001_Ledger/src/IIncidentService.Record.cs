/*
 * What the incident service does for ApiRouter.Compile: it turns an incident, under the id
 * that names it, into the record that is stored for it.
 */
using System.Collections.Generic;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

public partial interface IIncidentService
{
    IRecordBinary Record(ShortId incidentId, IncidentException incident, IEnumerable<IProgramInfo> programs, Compress compress);
}
