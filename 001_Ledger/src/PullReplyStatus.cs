/*
 * Call proxy; the status of a pull (snapshot) reply.
 */
namespace Ledger;

internal static partial class PullReplyStatus
{
    internal static int Call() => StatusCode.OK.Value;
}
