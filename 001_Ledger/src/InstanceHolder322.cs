/*
 * Call proxy; sets the track of a configuration entry.
 */
namespace Ledger;

internal static partial class InstanceHolder322
{
    internal static void Call(ConfigurationEntry entry, BelteRia.Reference.Track value) => entry.Track = value;
}
