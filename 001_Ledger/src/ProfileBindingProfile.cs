/*
 * Call proxy; reads the profile of a profile binding.
 */
using BelteRia.Registry.Interfaces;

namespace Ledger;

internal static partial class ProfileBindingProfile
{
    internal static IProfile Get(IProfileBinding binding) => binding.Profile;
}
