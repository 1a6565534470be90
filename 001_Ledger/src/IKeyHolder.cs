/*
 * A cached record key with its write hash.
 */
namespace Ledger;

public partial interface IKeyHolder
{
}
