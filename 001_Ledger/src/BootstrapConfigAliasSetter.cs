/*
 * Call proxy; sets the alias of a bootstrap configuration.
 */
namespace Ledger;

internal static partial class BootstrapConfigAliasSetter
{
    internal static void Call(BootstrapConfig config, string value) => config.Alias = value;
}
