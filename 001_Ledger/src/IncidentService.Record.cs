/*
 * The stored form of an incident: a PcrEvent whose trigger is the incident's id and whose
 * messages are the exception's full text, its arguments and the programs it concerns, encoded
 * with the service's codec.
 */
using System.Collections.Generic;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

public sealed partial class IncidentService
{
    public IRecordBinary Record(ShortId incidentId, IncidentException incident, IEnumerable<IProgramInfo> programs, Compress compress)
    {
        var messages = new List<string> { incident.ToString() };
        messages.AddRange(incident.Arguments);
        foreach (IProgramInfo program in programs)
        {
            messages.Add(program.ToString());
        }

        var record = new PcrEvent(IdFormatter.Format(incidentId), messages.ToArray());
        return new SchemaRequest(PcrEvent.PcrHash, codec.Serialize<PcrEvent>(record, compress));
    }
}
