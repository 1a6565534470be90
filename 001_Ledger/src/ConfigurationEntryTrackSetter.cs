/*
 * Call proxy; sets the track of a configuration entry.
 */
namespace Ledger;

internal static partial class ConfigurationEntryTrackSetter
{
    internal static void Call(ConfigurationEntry entry, BelteRia.Reference.Track value) => entry.Track = value;
}
