/*
 * Gap: a balance record.
 */
namespace Ledger;

public partial interface IBalance
{
}
