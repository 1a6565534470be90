/*
 * Call proxy; sets the execution settings of a bootstrap configuration.
 */
namespace Ledger;

internal static partial class BootstrapConfigConfigurationsSetter
{
    internal static void Call(BootstrapConfig config, System.Collections.Generic.IEnumerable<IExecutionSettings> value) => config.Configurations = value;
}
