/*
 * Call proxy; reads the router's codec (its Serial).
 */
namespace Ledger;

internal static partial class ClusterClientSerial
{
    internal static IBinaryCodec Invoke(IClusterClient router) => router.Serial;
    internal static IBinaryCodec Call(IClusterClient router) => router.Serial;
    internal static IBinaryCodec From(IClusterClient router) => router.Serial;
    internal static IBinaryCodec Resolve(IClusterClient router) => router.Serial;
    internal static IBinaryCodec Get(IClusterClient router) => router.Serial;
}
