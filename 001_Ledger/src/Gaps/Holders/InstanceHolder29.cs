/*
 * Gap: call proxy; reads the router's writer host (its Transactor).
 */
namespace Ledger;

internal static partial class InstanceHolder29
{
    internal static IWriterHost Invoke(ApiRouter router) => router.Transactor;
    internal static IWriterHost Call(ApiRouter router) => router.Transactor;
    internal static IWriterHost From(ApiRouter router) => router.Transactor;
    internal static IWriterHost Get(ApiRouter router) => router.Transactor;
}
