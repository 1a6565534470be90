/*
 * The statuses (pcr) ApiRouter.RouteRequest gives a successful reply: a reply that carries
 * its answer, one that started a continuum, one whose work the host took over, and one without a
 * body.
 */
namespace Ledger;

public sealed partial class StatusCode
{
    public static readonly StatusCode OK = new(200);

    public static readonly StatusCode CREATED = new(201);

    public static readonly StatusCode ACCEPTED = new(202);

    public static readonly StatusCode NOCONTENT = new(204);
}
