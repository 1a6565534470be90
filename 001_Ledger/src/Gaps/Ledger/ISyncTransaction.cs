/*
 * Gap: a transaction that a sync session gathers.
 */
namespace Ledger;

public partial interface ISyncTransaction
{
}
