/*
 * Call proxy; the status of a ping reply.
 */
namespace Ledger;

internal static partial class PingReplyStatus
{
    internal static int Call() => StatusCode.OK.Value;
}
