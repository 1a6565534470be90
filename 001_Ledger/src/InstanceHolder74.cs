/*
 * Call proxy; the program key of a deposit handle.
 */
namespace Ledger;

internal static partial class InstanceHolder74
{
    internal static long Invoke(DepositHandle handle) => handle.ProgramKey;
}
