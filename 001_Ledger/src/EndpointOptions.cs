/*
 * Call proxy; the status of a contract (identity) reply.
 */
namespace Ledger;

internal static partial class EndpointOptions
{
    internal static int Call() => StatusCode.OK.Value;
}
