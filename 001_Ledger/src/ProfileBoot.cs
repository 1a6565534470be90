/*
 * Call proxy; reads the realm location a profile boots from.
 */
using BelteRia.Registry.Interfaces;

namespace Ledger;

internal static partial class ProfileBoot
{
    internal static IRealmLocation Get(IProfile profile) => profile.Boot;
}
