/*
 * Gap: an access record of the ledger.
 */
namespace Ledger;

public partial interface IAccessRecord
{
}
