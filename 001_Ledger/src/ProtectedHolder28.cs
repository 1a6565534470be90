/*
 * Call proxy; sets the incident id of a transaction definition.
 */
namespace Ledger;

internal static partial class ProtectedHolder28
{
    internal static void Apply(ITransactionDefinition transaction, string incidentId) => transaction.IncidentId = incidentId;
}
