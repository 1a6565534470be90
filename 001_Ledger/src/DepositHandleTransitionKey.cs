/*
 * Call proxy; the transition key of a deposit handle.
 */
namespace Ledger;

internal static partial class DepositHandleTransitionKey
{
    internal static long Invoke(DepositHandle handle) => handle.TransitionKey;
}
