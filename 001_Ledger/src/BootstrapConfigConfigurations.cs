/*
 * Call proxy; the execution settings of a bootstrap configuration.
 */
namespace Ledger;

internal static partial class BootstrapConfigConfigurations
{
    internal static System.Collections.Generic.IEnumerable<IExecutionSettings> Call(BootstrapConfig config) => config.Configurations;
}
