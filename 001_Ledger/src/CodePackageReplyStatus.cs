/*
 * Call proxy; the status of a code package reply.
 */
namespace Ledger;

internal static partial class CodePackageReplyStatus
{
    internal static int Call() => StatusCode.OK.Value;
}
