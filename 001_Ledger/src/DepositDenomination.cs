/*
 * Call proxy; reads the program (denomination) a deposit goes to.
 */
namespace Ledger;

internal static partial class DepositDenomination
{
    internal static long Invoke(Deposit deposit) => deposit.Denomination;
}
