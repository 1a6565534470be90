/*
 * Call proxy; the execution settings of a bootstrap configuration.
 */
namespace Ledger;

internal static partial class ModuleMarkerW
{
    internal static System.Collections.Generic.IEnumerable<IExecutionSettings> Call(BootstrapConfig config) => config.Configurations;
}
