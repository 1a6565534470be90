/*
 * Call proxy; the incident a transaction failed with, or null.
 */
namespace Ledger;

internal static partial class TransactionIncident
{
    internal static IncidentException? Apply(Transaction? transaction) => transaction?.Ex;
}
