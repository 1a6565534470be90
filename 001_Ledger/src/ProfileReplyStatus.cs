/*
 * Call proxy; the status of the profile reply, which has no body.
 */
namespace Ledger;

internal static partial class ProfileReplyStatus
{
    internal static int Call() => StatusCode.NOCONTENT.Value;
}
