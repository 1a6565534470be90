/*
 * Call proxy; the program key of a deposit handle.
 */
namespace Ledger;

internal static partial class DepositHandleProgramKey
{
    internal static long Invoke(DepositHandle handle) => handle.ProgramKey;
}
