/*
 * Sends serialized values over gRPC to one of several channels and decodes the reply. The
 * constructor resolves endpoints through a static sorted cache shared by all instances.
 * EncodeValue serializes with the codec and blocks on SendAsync, which picks a channel by balance
 * mode and invokes the Invoker service under a deadline. The reply payload is then decoded as a
 * SchemaRequest. Failures are never rethrown; ForwardingHelper turns them into a result.
 */
namespace Ledger;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Grpc.Core;
using Grpc.Net.Client;

public sealed class BalancedRpcClient: ISerialProvider
{
    private readonly ExportFormat balance;

    /// <summary>
    /// Waiting on Result wraps gRPC failures in an AggregateException, which the catch block
    /// unpacks.
    /// </summary>
    public IRecordBinary EncodeValue<T>(T value, BelteRia.Reference.Compress compress, int page, bool compressed, string? key, string? label, CancellationToken token)
    {
        try
        {
            byte[] bs = SerialProviderSerial.GetSerial(this).Serialize(value, compress);
            InvocationReply p = SendAsync(bs, page, compressed, key ?? string.Empty, label ?? string.Empty, token).Result;
            // A null decoded reply raises an IncidentException, which the catch below forwards
            // like any other error.
            SchemaRequest r = SerialProviderSerial.GetSerial(this).Deserialize<SchemaRequest>(p.Payload.ToByteArray(), (BelteRia.Reference.Compress)EmbeddedData.ReadInt32(13232)) ?? throw new IncidentException(ErrorCatalog.Get("U9YR670G"), Array.Empty<string>());

            return r;
        }
        catch (Exception ex)
        {
            // The first inner RpcException whose status matches one of two embedded codes gets its
            // own forwarded fault naming a channel target. If none matches, the whole aggregate is
            // forwarded.
            AggregateException? aggregate = AggregateExceptionResolver.Resolve(ex);
            if (aggregate != null)
            {
                foreach (Exception inner in aggregate.InnerExceptions)
                {
                    RpcException? rpcException = RpcExceptionResolver.Resolve(inner);

                    if (rpcException is not null)
                    {
                        if ((int)rpcException.StatusCode == EmbeddedData.ReadInt32(13236))
                        {
                            return ForwardingHelper.RequestResponse(SerialProviderSerial.GetSerial(this), "B3XC6OB9", new Exception(string.Concat("Service unavailable ", channels[EmbeddedData.ReadInt32(13240)].Target)), compress);
                        }
                    }

                    rpcException = RpcExceptionResolver.Resolve(inner);

                    if (rpcException is not null)
                    {
                        if ((int)rpcException.StatusCode == EmbeddedData.ReadInt32(13244))
                        {
                            return ForwardingHelper.RequestResponse(SerialProviderSerial.GetSerial(this), "TWDQRQ9S", new Exception(string.Concat("Timeout expired ", channels[EmbeddedData.ReadInt32(13248)].Target)), compress);
                        }
                    }
                }

                return ForwardingHelper.RequestResponse(SerialProviderSerial.GetSerial(this), "VIX0EQG3", aggregate, compress);
            }

            // Exceptions the resolver does not map to an aggregate are forwarded unchanged under a
            // fourth code.
            return ForwardingHelper.RequestResponse(SerialProviderSerial.GetSerial(this), "CTHRA7CN", ex, compress);
        }
    }

    private readonly IBinaryCodec serial;
    /// <summary>
    /// Channels keep endpoint order, which decides what the fixed and rotating modes pick.
    /// </summary>
    public BalancedRpcClient(IBinaryCodec codec, ExportFormat balance, IEnumerable<IEndpoint> endpoints)
    {
        serial = codec;
        this.balance = balance;
        foreach (IEndpoint endpoint in endpoints)
        {
            channels.Add(GetChannel(endpoint));
        }
    }
    
    private readonly Collection<GrpcChannel> channels = new Collection<GrpcChannel>();

    private int roundRobinIndex;

    /// <summary>
    /// Static, so every client reuses channels for endpoints that compare equal. It is kept sorted
    /// so BinarySearch works.
    /// </summary>
    private static readonly List<TargetChannel> channelCache = new List<TargetChannel>();

    private static GrpcChannel GetChannel(IEndpoint endpoint)
    {
        TargetChannel probe = new TargetChannel(endpoint);

        // On a miss BinarySearch returns the complement of the insertion point, which the Insert
        // below undoes with ~mv to keep the list sorted.
        int mv = channelCache.BinarySearch(probe);

        if (mv >= EmbeddedData.ReadInt32(13256))
            return channelCache[mv].Channel;

        // A non-null EndpointCertificate value selects an https address, otherwise http. The host part is
        // lower-cased.
        string ra = EndpointCertificate.Get(endpoint) is not null ?
            $"https://{EndpointUri.Get(endpoint).ToLower()}:{EndpointPort.Get(endpoint)}" :
            $"http://{EndpointUri.Get(endpoint).ToLower()}:{EndpointPort.Get(endpoint)}";

        GrpcChannel r = GrpcChannel.ForAddress(
            ra,
            new GrpcChannelOptions
            {
                MaxReceiveMessageSize = EmbeddedData.ReadInt32(13276),
                MaxSendMessageSize = EmbeddedData.ReadInt32(13280)
            }
        );

        TargetChannel b = new TargetChannel(endpoint, r);

        channelCache.Insert(~mv, b);
        
        return r;
    }

    private async Task<InvocationReply> SendAsync(byte[] payload, int page, bool compressed, string key, string label, CancellationToken token)
    {
        int randomIndex;

        GrpcChannel channel;

        // An empty channel list fails here before any request is built.
        switch (channels.Count)
        {
            case 0:
                throw new IncidentException(ErrorCatalog.Get("Y0FJMKGQ"), Array.Empty<string>());
            default:
                ExportFormat mode = balance;

                switch(mode)
                {
                    case ExportFormat.Fo:
                        channel = channels[EmbeddedData.ReadInt32(40296)];
                        break;
                    case ExportFormat.Ro:
                        channel = channels[roundRobinIndex];
                        // Steps forward until the index reaches the count less an embedded value,
                        // then resets, so successive calls cycle through the list.
                        roundRobinIndex = roundRobinIndex != channels.Count - EmbeddedData.ReadInt32(40300) ? roundRobinIndex + EmbeddedData.ReadInt32(40304) : EmbeddedData.ReadInt32(40308);
                        break;
                    case ExportFormat.Rn:
                        if (channels.Count == EmbeddedData.ReadInt32(40312))
                        {
                            channel = channels[EmbeddedData.ReadInt32(40316)];
                        }
                        else
                        {
                            // The Random instance is static and not thread-safe, so every client
                            // serializes access through randomLock.
                            lock (randomLock)
                            {
                                randomIndex = random.Next(EmbeddedData.ReadInt32(40324), channels.Count - EmbeddedData.ReadInt32(40328));
                            }

                            channel = channels[randomIndex];
                        }

                        break;
                    default:
                        throw new ArgumentOutOfRangeException($"Balance not recognized {balance}");
                }

                break;
        }

        InvokerGrpc.InvokerClient client = new InvokerGrpc.InvokerClient(channel);

        // Null key and label from EncodeValue arrive here as empty strings. The page travels as Id
        // and the compressed flag as IsEnabled.
        DataMessage request = new DataMessage
        {
            Id = page,
            Payload = ByteString.CopyFrom(payload),
            Revision = EmbeddedData.ReadInt32(40344),
            IsEnabled = compressed,
            Name = key,
            Label = label
        };
        // The deadline is the current UTC time plus an embedded number of seconds. Expiry surfaces
        // as a status code that EncodeValue checks for.
        InvocationReply r = await client
               .InvokeAsync(request, null, DateTime.UtcNow.AddSeconds(EmbeddedData.ReadDouble(40348)), token)
               .ConfigureAwait(EmbeddedData.ReadInt32(40356) != 0);

        return r;
    }

    private static readonly Random random = new Random();

    private static readonly object randomLock = new object();

    public IBinaryCodec Serial 
    { 
        get 
        {
            return serial;
        }
    }
}
