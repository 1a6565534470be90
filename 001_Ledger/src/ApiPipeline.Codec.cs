/*
 * The constructor RealmClient builds each router's writer host with: the codec it loads
 * and stores transactions through, and the service incidents go to.
 */
namespace Ledger;

public sealed partial class ApiPipeline
{
    public ApiPipeline(IBinaryCodec codec, IIncidentService incidents)
    {
        Loader = codec;
        Incidents = incidents;
    }

    IBinaryCodec? Loader { get; }

    IIncidentService Incidents { get; }
}
