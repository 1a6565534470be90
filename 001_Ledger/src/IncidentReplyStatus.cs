/*
 * Call proxy; the status of a reply that carries a stored incident's id (a PcrRecord), the
 * one ForwardingHelper reports as an incident.
 */
namespace Ledger;

internal static partial class IncidentReplyStatus
{
    internal static int Get() => StatusCode.NOTFOUND.Value;
}
