/*
 * Call proxy; the status of a sync reply.
 */
namespace Ledger;

internal static partial class SyncReplyStatus
{
    internal static int Call() => StatusCode.OK.Value;
}
