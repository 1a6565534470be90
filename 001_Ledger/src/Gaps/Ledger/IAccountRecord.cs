/*
 * Gap: an account record.
 */
namespace Ledger;

public partial interface IAccountRecord
{
}
