/*
 * Call proxy; reads the incident id of a transaction definition.
 */
namespace Ledger;

internal static partial class TransactionDefinitionIncidentId
{
    internal static string? Invoke(ITransactionDefinition transaction) => transaction.IncidentId;
    internal static string? Call(ITransactionDefinition transaction) => transaction.IncidentId;
    internal static string? Apply(ITransactionDefinition transaction) => transaction.IncidentId;
}
