/*
 * The client of the Invoker gRPC service (one unary method, Invoke, from DataMessage to
 * InvocationReply), which BalancedRpcClient calls over a GrpcChannel.
 */
using System;
using System.Threading;
using Grpc.Core;

namespace Ledger;

public static partial class InvokerGrpc
{
    public const string ServiceName = "invocation.Invoker";

    public static readonly Method<DataMessage, InvocationReply> InvokeMethod = new(
        MethodType.Unary,
        ServiceName,
        "Invoke",
        Marshallers.Create(message => message.ToByteArray(), DataMessage.ParseFrom),
        Marshallers.Create(message => message.ToByteArray(), InvocationReply.ParseFrom));

    public partial class InvokerClient : ClientBase<InvokerClient>
    {
        public InvokerClient(ChannelBase channel) : base(channel)
        {
        }

        private InvokerClient(ClientBaseConfiguration configuration) : base(configuration)
        {
        }

        public AsyncUnaryCall<InvocationReply> InvokeAsync(DataMessage request, Metadata? headers = null, DateTime? deadline = null, CancellationToken cancellationToken = default)
            => CallInvoker.AsyncUnaryCall(InvokeMethod, null, new CallOptions(headers, deadline, cancellationToken), request);

        protected override InvokerClient NewInstance(ClientBaseConfiguration configuration) => new(configuration);
    }
}
