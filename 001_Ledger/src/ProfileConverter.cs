/*
 * Call proxy; the stored form (StoredProfile) of a profile.
 */
using BelteRia.Registry.Interfaces;

namespace Ledger;

internal static partial class ProfileConverter
{
    internal static StoredProfile Convert(IProfile profile) => profile as StoredProfile ?? new StoredProfile(profile.Alias, profile.Title, profile.Dictionary, profile.Boot, profile.Configurations, profile.Locations, profile.ReadHash, profile.LinearId8);
}
