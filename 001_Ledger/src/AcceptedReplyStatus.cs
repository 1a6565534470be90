/*
 * Call proxy; the status of a push or pull the writer host took over.
 */
namespace Ledger;

internal static partial class AcceptedReplyStatus
{
    internal static int Call() => StatusCode.ACCEPTED.Value;
}
