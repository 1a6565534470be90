/*
 * Call proxy; the status of a transaction (continuum API) reply.
 */
namespace Ledger;

internal static partial class TransactionReplyStatus
{
    internal static int Call() => StatusCode.OK.Value;
}
