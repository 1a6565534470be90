/*
 * Call proxy; the transition key of a deposit handle.
 */
namespace Ledger;

internal static partial class StaticHolder27
{
    internal static long Invoke(DepositHandle handle) => handle.TransitionKey;
}
