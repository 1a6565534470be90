/*
 * Call proxy; the status of a reply that opened or joined a continuum.
 */
namespace Ledger;

internal static partial class ContinuumReplyStatus
{
    internal static int Call() => StatusCode.CREATED.Value;
}
