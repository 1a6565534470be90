/*
 * Call proxy; the account records of a bootstrap configuration.
 */
namespace Ledger;

internal static partial class InstanceHolder582
{
    internal static System.Collections.Generic.IEnumerable<IAccountRecord> Call(BootstrapConfig config) => config.Locations;
}
