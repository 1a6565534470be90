/*
 * Forwards a value through a serial provider and returns the decoded reply. It raises an exception
 * when the reply's status marks a failure or a not-found result. Forward encodes through the
 * client, passes the reply to ThrowOnFail, and only then deserializes the binary with the same
 * compression used to encode. RequestResponse builds a reply in the failure shape, which
 * ThrowOnFail's failure branch reads back as a PcrEvent.
 */
using BelteRia.Online;
using BelteRia.Reference;

namespace Ledger
{
    public static class ForwardingHelper
    {
        public static T1? Forward<A, T1>(this ISerialProvider? client, A value, int port = 0, bool forwarded = false, string? realmId= "", string? transactId = "", Compress compression = Compress.Gz,
            CancellationToken stoppingToken = default(CancellationToken))
        {
            // A null client is rejected before any encoding takes place, with an incident error
            // looked up from the catalog.
            if (client == null)
            {
                throw new IncidentException(ErrorCatalog.Get("YZWHBPGF"), Array.Empty<string>());
            }

            var response = client.EncodeValue(value, compression, port, forwarded, realmId, transactId, stoppingToken);

            // The status must be checked before deserializing to T1, because a failure or
            // not-found reply carries a PcrEvent or PcrRecord in its binary rather than a T1.
            ThrowOnFail<A>(client.Serial, response, compression);
          
            return client.Serial.Deserialize<T1>(response.Binary, compression);
        }
            
        static void ThrowOnFail<A>(IBinaryCodec active, IRecordBinary response, Compress compression)
        {
            // Check Rpc function throw error
            if (response.Pcr == StatusCode.FAILURE.Value)
            {
                var error = active.Deserialize<PcrEvent>(response.Binary, compression);

                if (error == null)
                {
                    throw new Exception($"{typeof(A).Name} - Forward FailedResponse failure");
                }

                // Only the first message is reported, and an empty array yields an empty origin
                // instead of an index error.
                var origin = error.Messages.Length == 0 ? string.Empty : error.Messages[0];

                throw new Exception($"{typeof(A).Name} - Forward TriggerId: {error.TriggerId} - {origin}");
            }
            // Check Rpc function did not find error
            else if (response.Pcr == StatusCode.NOTFOUND.Value)
            {
                // A not-found reply carries a PcrRecord whose incident id goes into the message,
                // while any other status returns normally and lets Forward deserialize.
                var incident = active.Deserialize<PcrRecord>(response.Binary, compression);

                if (incident == null)
                {
                    throw new Exception($"{typeof(A).Name} - Forward IncidentResponse failure");
                }

                throw new Exception($"{typeof(A).Name} - Forward IncidentId: {incident.IncidentId}");
            }
        }

        public static IRecordBinary RequestResponse(this IBinaryCodec active, string endpointPath, Exception ex, Compress compression)
        {
            // The exception's full text becomes the single message entry, which is what
            // ThrowOnFail later reports as the origin.
            var failedResponse = new PcrEvent(endpointPath, new string[1] { ex.ToString() }, EmbeddedData.ReadInt32(13304), "IDENTITY");
           
            var response = active.Serialize<PcrEvent>(failedResponse, compression);

            // Wrapping the payload with the FAILURE status is what steers ThrowOnFail into its
            // failure branch when this reply is read.
            return new SchemaRequest(StatusCode.FAILURE.Value, response, EmbeddedData.ReadInt32(13308), "IDENTITY");
        }
    }
}
