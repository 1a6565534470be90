/*
 * Call proxy; sets the compression of a compressed boot strap.
 */
namespace Ledger;

internal static partial class CompressHolder
{
    internal static void Call(CompressedBootStrap config, BelteRia.Reference.Compress compress) => config.Compress = compress;
}
