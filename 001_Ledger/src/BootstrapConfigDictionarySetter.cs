/*
 * Call proxy; sets the description of a bootstrap configuration.
 */
namespace Ledger;

internal static partial class BootstrapConfigDictionarySetter
{
    internal static void Call(BootstrapConfig config, string value) => config.Dictionary = value;
}
