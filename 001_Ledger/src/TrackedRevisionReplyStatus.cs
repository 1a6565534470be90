/*
 * Call proxy; the status of a tracked revision reply.
 */
namespace Ledger;

internal static partial class TrackedRevisionReplyStatus
{
    internal static int Call() => StatusCode.OK.Value;
}
