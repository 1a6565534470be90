/*
 * Gap: a transaction revision as the catalog and writers hand it out.
 */
namespace Ledger;

public partial interface ITransactionRecord
{
    long Counter { get; }
}
