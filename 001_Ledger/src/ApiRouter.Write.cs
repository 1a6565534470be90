/*
 * The write request ApiRouter.RouteRequest hands on: the payload decodes to a WriteBatch that
 * Write commits, and the statistics are the reply, encoded with the request's compression.
 */
using System;
using System.Threading;
using BelteRia.Identity;
using BelteRia.Reference;

namespace Ledger;

public sealed partial class ApiRouter
{
    private byte[] ProcessWrite(byte[] bytes, Compress compress, CancellationToken cancellationToken)
    {
        WriteBatch? batch = ClusterClientSerial.Call(this).Deserialize<WriteBatch>(bytes, compress);
        if (batch is null)
        {
            throw new IncidentException(IdentityFactory.Parse("0G0I9F2H"), Array.Empty<string>());
        }
        return ClusterClientSerial.Call(this).Serialize<StatisticsGroup>(StatisticsConverter.Convert(Write(batch, cancellationToken)), compress);
    }
}
