/*
 * The status (pcr) ApiRouter.RouteRequest gives the continuum it tracks or reads.
 */
namespace Ledger;

public sealed partial class RevisionApi
{
    public static int Status => StatusCode.OK.Value;
}
