/*
 * Call proxy; sets the continuum of a block.
 */
namespace Ledger;

internal static partial class BlockContinuumSetter
{
    internal static void Invoke(Block block, BelteRia.Acid.Interfaces.IContinuum continuum) => block.Continuum = continuum;
}
