/*
 * Call proxy; sets the listen settings of a bootstrap configuration.
 */
namespace Ledger;

internal static partial class BootstrapConfigListenSetter
{
    internal static void Call(BootstrapConfig config, ICertificateSettings? value) => config.Listen = value;
}
