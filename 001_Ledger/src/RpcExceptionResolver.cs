/*
 * Call proxy; the exception as a gRPC RpcException, or null.
 */
namespace Ledger;

internal static partial class RpcExceptionResolver
{
    internal static Grpc.Core.RpcException? Resolve(System.Exception exception) => exception as Grpc.Core.RpcException;
}
