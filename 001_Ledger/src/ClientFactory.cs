/*
 * Builds serial providers. From an account record, each endpoint source becomes a ServerEndpoint
 * whose first and third values are lower-cased, with a null third value replaced by
 * Defaults.DefaultName, and the list goes with the account's balance mode to a BalancedRpcClient.
 * Callers that already have an endpoint list can skip the record, and LogResolution wraps a
 * cluster client in an UnavailableRpcService.
 */
namespace Ledger;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Extensions.Logging;

public sealed class ClientFactory: IRecordResolver
{
    public ISerialProvider ResolveRecord(IBinaryCodec codec, IAccountRecord? record)
    {
        // A null record throws an IncidentException before any endpoint is read.
        IAccountRecord account = 
            record == null ?
            throw new IncidentException(ErrorCatalog.Get("8PH6AGSD"), Array.Empty<string>()) :
            record;

        Collection<IEndpoint> ret = new Collection<IEndpoint>();
        foreach (IEndpoint2 source in AccountRecordEndpoints.Get(account))
        {
            IEndpoint endpoint = new ServerEndpoint(
                Endpoint2Uri.Get(source).ToLower(),
                Endpoint2Port.Get(source),
                Endpoint2Certificate.Get(source)?.ToLower() ?? Defaults.DefaultName
            );

            ret.Add(endpoint);
        }

        return new BalancedRpcClient(
            codec,
            AccountRecordBalance.Get(account),
            ret);
    }

    public ISerialProvider ResolveRecords(IBinaryCodec codec, ExportFormat balance, IEnumerable<IEndpoint> endpoints)
        => new BalancedRpcClient(codec, balance, endpoints);

    public ActiveListener LogResolution(ILogger logger, IClusterClient client, string name)
        => new UnavailableRpcService(logger, client, name);
}
