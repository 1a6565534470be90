/*
 * Gap: the relay service that holds the schema cache.
 */
namespace Ledger;

public partial interface IRelayService
{
}
