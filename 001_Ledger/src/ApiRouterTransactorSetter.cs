/*
 * Call proxy; hands a router the writer host it works through (its Transactor).
 */
namespace Ledger;

internal static partial class ApiRouterTransactorSetter
{
    internal static void Invoke(ApiRouter router, IWriterHost host) => router.Transactor = host;
}
