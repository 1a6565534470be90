/*
 * Call proxy; the status of a push reply.
 */
namespace Ledger;

internal static partial class PushReplyStatus
{
    internal static int Call() => StatusCode.OK.Value;
}
