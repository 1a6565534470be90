/*
 * Call proxy; the revision key of a deposit handle.
 */
namespace Ledger;

internal static partial class DepositHandleRevisionKey
{
    internal static long Invoke(DepositHandle handle) => handle.RevisionKey;
}
