/*
 * The reply ApiRouter.Invoke builds from what RouteRequest returns: its status (pcr) and the
 * encoded answer.
 */
namespace Ledger;

public sealed partial class ApiRouter
{
    private static IRecordBinary CreateFromBytes(int pcr, byte[] binary) => new SchemaRequest(pcr, binary);
}
