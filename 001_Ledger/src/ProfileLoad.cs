/*
 * Call proxy; loads the programs of a profile, keyed by id.
 */
using System.Collections.Generic;
using BelteRia.Identity;
using BelteRia.Registry.Interfaces;

namespace Ledger;

internal static partial class ProfileLoad
{
    internal static Dictionary<ShortId, IProgramRef> Get(IProfile profile) => profile.Load();
}
