/*
 * Call proxy; the account records of a bootstrap configuration.
 */
namespace Ledger;

internal static partial class BootstrapConfigLocations
{
    internal static System.Collections.Generic.IEnumerable<IAccountRecord> Call(BootstrapConfig config) => config.Locations;
}
