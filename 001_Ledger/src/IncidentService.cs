/*
 * The incident service a realm client hands its routers and pipelines; it carries the codec
 * incident payloads are written with.
 */
namespace Ledger;

public sealed partial class IncidentService : IIncidentService
{
    private readonly IBinaryCodec codec;

    public IncidentService(IBinaryCodec codec)
    {
        this.codec = codec;
    }
}
