/*
 * The scope that a transaction runs in.
 */
namespace Ledger;

public partial interface ITransactionScope
{
}
