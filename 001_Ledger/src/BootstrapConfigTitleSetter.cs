/*
 * Call proxy; sets the title of a bootstrap configuration.
 */
namespace Ledger;

internal static partial class BootstrapConfigTitleSetter
{
    internal static void Call(BootstrapConfig config, string value) => config.Title = value;
}
