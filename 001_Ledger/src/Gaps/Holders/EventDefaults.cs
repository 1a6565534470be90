/*
 * Gap: call proxy; hands the router its writer host (its Transactor).
 */
namespace Ledger;

internal static partial class EventDefaults
{
    internal static void Invoke(ApiRouter router, IWriterHost host) => router.Transactor = host;
}
