/*
 * Call proxy; the status of a graph or write-statistics reply.
 */
namespace Ledger;

internal static partial class GraphReplyStatus
{
    internal static int Call() => StatusCode.OK.Value;
}
