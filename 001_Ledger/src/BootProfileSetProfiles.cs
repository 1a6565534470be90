/*
 * Call proxy; the unset fragment block, and the profiles of a registry set.
 */
namespace Ledger;

internal static partial class BootProfileSetProfiles
{
    internal static readonly IFragmentSource Fragment = null;

    internal static System.Collections.Generic.IEnumerable<BelteRia.Registry.Interfaces.IProfile> Invoke(IBootProfileSet registry) => registry.Profiles;
}
