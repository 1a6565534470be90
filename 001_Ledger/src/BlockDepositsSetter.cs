/*
 * Call proxy; sets the deposits of a block.
 */
namespace Ledger;

internal static partial class BlockDepositsSetter
{
    internal static void Invoke(Block block, System.Collections.Generic.IEnumerable<Deposit> deposits) => block.Deposits = deposits;
}
