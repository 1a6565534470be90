/*
 * Call proxy; sets the incident id of a transaction definition.
 */
namespace Ledger;

internal static partial class EnvelopeRecords
{
    internal static void Invoke(ITransactionDefinition transaction, string? incidentId) => transaction.IncidentId = incidentId;
}
