/*
 * Call proxy; sets the account records of a bootstrap configuration.
 */
namespace Ledger;

internal static partial class BootstrapConfigLocationsSetter
{
    internal static void Call(BootstrapConfig config, System.Collections.Generic.IEnumerable<IAccountRecord> value) => config.Locations = value;
}
