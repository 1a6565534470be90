/*
 * Holds a server's host, port and optional certificate, and pairs such an endpoint with an
 * optional gRPC channel so that channels can be ordered by endpoint. TargetChannel compares by
 * host ignoring case, then by port, then by certificate. A missing certificate sorts before a
 * present one, and two missing certificates tie.
 */
using Grpc.Net.Client;

namespace Ledger
{
    public sealed class ServerEndpoint : IEndpoint
    {
        private readonly string uri;

        private readonly ushort port;

        private readonly string? certificate;

        /// <param name="uri">Host Uri</param>
        /// <param name="port">Port</param>
        public ServerEndpoint(string uri, ushort port, string? certificate)
        {
            this.uri = uri;
            this.port = port;
            this.certificate = certificate;
        }

        /// <summary>
        /// Host Uri address
        /// </summary>
        public string Uri => uri;

        /// <summary>
        /// Port of endpoint
        /// </summary>
        public ushort Port => port;

        public string? Certificate => certificate;
    }

    internal sealed class TargetChannel : IComparable, IComparable<IEndpoint>
    {
        private readonly IEndpoint endpoint;

        private readonly GrpcChannel? channel;

        public TargetChannel(IEndpoint target)
        {
            endpoint = target;
        }

        public TargetChannel(IEndpoint target, GrpcChannel? channel)
        {
            endpoint = target;
            this.channel = channel;
        }

        /// <summary>
        /// Reading Channel on an instance built without a channel throws, so instances from the
        /// one-argument constructor can be compared but not used for calls.
        /// </summary>
        public GrpcChannel Channel => channel ?? throw new ArgumentNullException(nameof(Channel));

        public int CompareTo(object? value)
        {
            if (value == null)
            {
                // A null argument sorts after this instance, since -1 places this one first.
                return -1;
            }

            if (value is TargetChannel c)
            {
                // Comparing two channels delegates to their endpoints, so the channel itself never
                // affects the order.
                return CompareTo(c.endpoint);
            }

            throw new Exception("Argument must be TargetChannel");
        }

        public int CompareTo(IEndpoint? other)
        {
            if (other == null)
            {
                return -1;
            }

            // The host is compared in the current culture ignoring case, so "Node" and "node" tie
            // and fall through to the port.
            var compare = string.Compare(endpoint.Uri, other.Uri, StringComparison.CurrentCultureIgnoreCase);

            if(compare == 0)
            {
                // The port only breaks a host tie: for the same host, ports 5000 and 5001 give a
                // negative result.
                compare = endpoint!.Port.CompareTo(other.Port);
            }

            if (compare != 0)
            {
                return compare;
            }

            if (endpoint!.Certificate == null && other.Certificate == null)
            {
                return 0;
            }

            if (endpoint.Certificate != null && other.Certificate == null)
            {
                return 1;
            }

            if (endpoint.Certificate == null && other.Certificate != null)
            {
                return -1;
            }

            // Certificates are compared ordinally, exactly as given on both sides.
            return string.CompareOrdinal(endpoint!.Certificate, other!.Certificate);
        }
    }
}
