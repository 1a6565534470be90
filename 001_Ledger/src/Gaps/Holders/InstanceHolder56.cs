/*
 * Gap: call proxy; reads the router's codec (its Serial).
 */
namespace Ledger;

internal static partial class InstanceHolder56
{
    internal static IBinaryCodec Invoke(ApiRouter router) => router.Serial;
    internal static IBinaryCodec Call(ApiRouter router) => router.Serial;
    internal static IBinaryCodec From(ApiRouter router) => router.Serial;
    internal static IBinaryCodec Resolve(ApiRouter router) => router.Serial;
}
