/*
 * Describes a user profile's display strings, the realm location it boots from, its settings and
 * locations; Load takes no arguments and returns its programs keyed by ShortId.
 */
using System.Collections.Generic;
using BelteRia.Identity;
using Ledger;

namespace BelteRia.Registry.Interfaces
{
    public interface IProfile
    {
        string Alias { get; set; }

        string Title { get; set; }
        string Dictionary { get; set; }

        IRealmLocation Boot { get; set; }

        IEnumerable<IExecutionSettings> Configurations { get; set; }

        IEnumerable<IAccountRecord> Locations { get; set; }

        int ReadHash { get; }
        string LinearId8 { get; }
        System.Collections.Generic.Dictionary<ShortId, IProgramRef> Load();
    }
}
