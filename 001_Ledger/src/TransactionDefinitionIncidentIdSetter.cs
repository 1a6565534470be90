/*
 * Call proxy; sets the incident id of a transaction definition.
 */
namespace Ledger;

internal static partial class TransactionDefinitionIncidentIdSetter
{
    internal static void Invoke(ITransactionDefinition transaction, string? incidentId) => transaction.IncidentId = incidentId;
    internal static void Apply(ITransactionDefinition transaction, string incidentId) => transaction.IncidentId = incidentId;
}
