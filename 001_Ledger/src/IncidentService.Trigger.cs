/*
 * An incident as a trigger message: the incident's trigger id, with its full text and its
 * arguments as the messages.
 */
using System.Collections.Generic;

namespace Ledger;

public sealed partial class IncidentService
{
    public ITriggerMessage Trigger(IncidentException incident)
    {
        var messages = new List<string> { incident.ToString() };
        messages.AddRange(incident.Arguments);
        return new PcrEvent(incident.Trigger, messages.ToArray());
    }
}
