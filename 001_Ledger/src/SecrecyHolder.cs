/*
 * Call proxy; sets the secrecy of a configuration entry.
 */
namespace Ledger;

internal static partial class SecrecyHolder
{
    internal static void Call(ConfigurationEntry entry, ICryptoSettings value) => entry.Secrecy = value;
}
