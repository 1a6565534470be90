/*
 * Call proxy; the status of a contract (identity) reply.
 */
namespace Ledger;

internal static partial class ContractReplyStatus
{
    internal static int Call() => StatusCode.OK.Value;
}
