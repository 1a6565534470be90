/*
 * Call proxy; the formatted transaction id an incident was raised in, or null.
 */
namespace Ledger;

internal static partial class IncidentExceptionTransactionId
{
    internal static string? Invoke(IncidentException incident) => incident.TransactionId;
}
