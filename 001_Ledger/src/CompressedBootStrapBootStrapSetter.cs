/*
 * Call proxy; sets the boot strap of a compressed boot strap.
 */
namespace Ledger;

internal static partial class CompressedBootStrapBootStrapSetter
{
    internal static void Call(CompressedBootStrap config, BelteRia.Registry.Interfaces.IBootStrap bootStrap) => config.BootStrap = bootStrap;
}
